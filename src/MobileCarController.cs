using UnityEngine;
using System;
using UnityEngine.UI;

public class MobileCarController : CarController
{
    // Set button for throttle.
    [Serializable]
    public class TouchButton
    {
        public Button texture; 
        [HideInInspector]
        public DrivingButtons db;
        public bool isDown()
        {
            // A null db counts as released, so a missing component gives no input instead of an
            // error.
            if (db != null && db.isPressed == true) {
                return true;
            } else return false;
        }
    }
    public TouchButton throttleButton; 
    // Set button for brake.
    public TouchButton brakeButton; 
    // Set button for handbrake.
    public TouchButton handbrakeButton; 
    // Set steering wheel object.
    public Transform wheel;
    // Private variable for Steering script in the wheel.
    private Steering steerScript;

    private AerodynamicResistance ar;

    private float cx = 0.3f;
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // GetInput writes to this every frame, so an AerodynamicResistance must sit on the same
        // object.
        ar = gameObject.GetComponent<AerodynamicResistance>();
        //Check if "HUD UI prefab is in game.
        if (GameObject.Find("HUD")) {
            // Try to find object named "Accel".
            if (throttleButton.texture == null && GameObject.Find("Accel")) { 
                throttleButton.texture = GameObject.Find("Accel").GetComponent<Button>();
            }
            // Try to find object named "Brake".
            if (brakeButton.texture == null && GameObject.Find("Brake")) {
                brakeButton.texture = GameObject.Find("Brake").GetComponent<Button>();
            }
            // Try to find object named "Handbrake".
            if (handbrakeButton.texture == null && GameObject.Find("Handbrake")) {
                handbrakeButton.texture = GameObject.Find("Handbrake").GetComponent<Button>();
            }
            // Try to find object named "SteeringWheel".
            if (GameObject.Find("SteeringWheel")) {
                wheel = GameObject.Find("SteeringWheel").transform;
            }
        }
        // Check if any USER INPUT button has been assigned.
        if (throttleButton != null) {
            // Needs texture set here or by the HUD search above; a button without DrivingButtons
            // gets a null db and never reads as pressed.
            throttleButton.db = throttleButton.texture.gameObject.GetComponent<DrivingButtons>();
        } else Debug.LogError("No throttle detected by Mobile Car Controller.");
        if (brakeButton != null) {
            brakeButton.db = brakeButton.texture.gameObject.GetComponent<DrivingButtons>();
        } else Debug.LogError("No brake detected by Mobile Car Controller.");
        if (handbrakeButton != null) {
            handbrakeButton.db = handbrakeButton.texture.gameObject.GetComponent<DrivingButtons> ();
        } else Debug.LogError("No handbrake detected by Mobile Car Controller.");

        // Check if steering wheel hasn't been assigned.
        if (wheel == null) {
            Debug.LogWarning("Steering wheel has not been assigned in Mobile Car Controller.");
            // This only runs when there was no HUD, since the HUD branch already searched for it.
            if (GameObject.Find("SteeringWheel")) {
                wheel = GameObject.Find("SteeringWheel").transform;
                Debug.LogWarning("Assigned steering wheel!");
            } else {
                Debug.LogWarning("Failed to assign steering wheel!");
            }
        }

        if (wheel != null) {
            // The wheel needs a Steering component, because GetInput reads it whenever wheel is
            // set.
            steerScript = wheel.GetComponent<Steering>();
        }
    }
    /// <summary>
    /// Gets user inputs.
    /// </summary>
    /// <param name="throttleInput">Throttle input midway.</param>
    /// <param name="brakeInput">Brake input midway.</param>
    /// <param name="steerInput">Steer input midway.</param>
    /// <param name="handbrakeInput">Handbrake input.</param>
    /// <param name="clutchInput">Clutch input midway.</param>
    /// <param name="startEngineInput">Launch engine input.</param>
    /// <param name="targetGear">Current gear.</param>
    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
    {
        // Touch input never works the clutch or starts the engine.
        clutchInput = 0;
        startEngineInput = false;

        // All pedal inputs are digital, either 0 or 1.
        throttleInput = 0; //Reset throttleInput frame-to-frame.
        brakeInput = 0; //Reset brakeInput frame-to-frame.
        handbrakeInput = 0; //Reset handbrakeInput frame-to-frame.
        steerInput = 0; // Reset steerInput frame-to-frame.

        // Set target gear to current gear in heriarchy.
        targetGear = drivetrain.gear; 

        // Get throttle input
        if (throttleButton.isDown()) {
            throttleInput = 1f;
        }
        // Get brake input
        if (brakeButton.isDown()) {
            brakeInput = 1f;
        }

        if (cx < 500)
        {
            cx = ar.Cx;
        }

        // With neither pedal held, drag is raised to 1200 so the car coasts to a stop; pressing
        // either pedal restores 0.3, so that value must match the car's normal drag.
        if (!throttleButton.isDown() && !brakeButton.isDown())
        {
            ar.Cx = 1200;
            throttleInput = 0;
            brakeInput = 0;
        } else
        {
            ar.Cx = 0.3f;
        }

        // Get steering input from passed-in Steering script.
        if (wheel != null) {
            steerInput = steerScript.rotateBy;
        }

        // Get handbrake input.
        if (handbrakeButton.isDown()) {
            handbrakeInput = 1f;
        }
    }
}
