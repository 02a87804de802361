/*
 * Turns the camera around a target from touch drags, placing it at the target's position and
 * adding drag offsets to the target's Euler angles. LateUpdate reads only the first touch, and
 * only while no on-screen control is held. It adds to a yaw offset and a pitch offset, resets both
 * to zero when the touch ends, then clamps them before writing the rotation.
 */
using UnityEngine;

public class CamInterior : MonoBehaviour {
	
	public float pitchAngle = -2.5f;
    public float distance = 10.0f; // Initial distance
    public float height = 2.5f; //  Initial height

    public Transform target; // What we the camera will look to
    public GameObject vehicle;
    
    /// <summary>
    /// x is the yaw offset and y the pitch offset, both in degrees and relative to the target.
    /// </summary>
    private float x = 0.0f, y = 0.0f, z = 0.0f;
    private float xSpeed = 10.0f, ySpeed = 10.0f;
    private float yMinLimit = -8.0f, yMaxLimit = 20.0f;

    private float rotationX = 0.0f;

    [System.NonSerializedAttribute] private Quaternion rotation;

    public float yawAngle = 0.0f;

    private float deltaPitchAngle = 0.0f;

    // Use this for initialization
    void Start () {
    	

        y = 0.0f;
    }

    [System.NonSerializedAttribute] private Vector3 deltaMovement;
    [System.NonSerializedAttribute] private Vector3 oldVelocity;
    [System.NonSerializedAttribute] private Vector3 deltaVelocity;
    [System.NonSerializedAttribute] private Vector3 velocity;
    [System.NonSerializedAttribute] private Vector3 accel;
    [System.NonSerializedAttribute] private float centrifugalAccel;
    void LateUpdate () {
        if(target == null) {
            return;
        }

        // Without this check, a drag that starts on a button would also turn the view.
        if (Input.touchCount > 0 && !InputController.CheckSomethingPressed()) {
            Touch touch = Input.GetTouch(0);
            if(touch.phase == TouchPhase.Moved) {
                // Dividing by 4 scales pixels to degrees, so a 40-pixel drag to the right adds 10
                // degrees of yaw. Dragging up lowers y.
                x += touch.deltaPosition.x / 4f;
                y -= touch.deltaPosition.y / 4f;
            } else if (touch.phase == TouchPhase.Ended) {
                x = 0;
                y = 0;
            }
        }

        // The clamps keep yaw between -35 and 40 degrees and pitch between -8 and 20 degrees.
        x = ClampAngle(x, -35f, 40f);
        y = ClampAngle(y, yMinLimit, yMaxLimit);
        transform.localEulerAngles = new Vector3(y + target.eulerAngles.x, x + target.eulerAngles.y, target.eulerAngles.z);
        transform.position = target.position;
    }
     
    /// <summary>
    /// The angle is wrapped by 360 once, and only when it lies outside ±360, before clamping. For
    /// example, 370 becomes 10, which is then clamped into [min, max].
    /// </summary>
    private static float ClampAngle(float yawAngle, float min, float max) {
        if (yawAngle < -360F)
            yawAngle += 360F;
        if (yawAngle > 360F)
            yawAngle -= 360F;
        return Mathf.Clamp(yawAngle, min, max);
    }

}
