// Stand-in for the camera rig asset and the grayscale image effect: their settings as plain values; nothing is rendered.
using UnityEngine;

public class CarCameras : MonoBehaviour
{
	public enum Cameras { SmoothLookAt, FixedTo }

	public Transform target;
	public Cameras mycamera;
	public float distance = 3.5f;
	public float height = 2;
	public float yawAngle;
	public float pitchAngle;
}

public class GrayscaleEffect : MonoBehaviour
{
	public float effectAmount;
}
