// Stand-in for the vehicle physics asset: nothing moves; each frame the controller asks for its inputs
// and keeps them where a host can read them.
using UnityEngine;

public abstract class CarController : MonoBehaviour
{
	public Drivetrain drivetrain;
	public float throttle, brake, steering, handbrake, clutch;
	public bool startEngine;
	public int gear;

	void Start () {
		drivetrain = GetComponent<Drivetrain> ();
	}

	void Update () {
		GetInput (out throttle, out brake, out steering, out handbrake, out clutch, out startEngine, out gear);
	}

	protected abstract void GetInput (out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear);
}

public class Drivetrain : MonoBehaviour { public int gear = 2; }
public class AerodynamicResistance : MonoBehaviour { public float Cx = 0.3f; }
public class CarDynamics : MonoBehaviour { }
