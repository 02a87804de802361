using UnityEngine;

/// <summary>
/// Exterior camera orbiting the target by touch drag, at a distance set by the camera slider.
/// </summary>
public class MobileOrbitCam : MonoBehaviour {

    public Transform target;
    public bool lerp_movement;
    public UISlider distance_slider;
    public float minDistance = 5f;
    public float maxDistance = 25f;
    public float height = 3f;

    private float x = 0.0f, y = 0.0f;
    private float yMinLimit = -5.0f, yMaxLimit = 60.0f;
    private float lerpSpeed = 5.0f;

    void LateUpdate () {
        if(target == null) {
            return;
        }

        if (Input.touchCount > 0 && !InputController.CheckSomethingPressed()) {
            Touch touch = Input.GetTouch(0);
            if(touch.phase == TouchPhase.Moved) {
                x += touch.deltaPosition.x / 4f;
                y -= touch.deltaPosition.y / 4f;
                y = Mathf.Clamp(y, yMinLimit, yMaxLimit);
            }
        }

        // Yaw is relative to the target, so the view follows the train round curves.
        float distance = Mathf.Lerp(minDistance, maxDistance, distance_slider.value);
        Quaternion rotation = Quaternion.Euler(y, x + target.eulerAngles.y, 0);
        Vector3 position = target.position + rotation * new Vector3(0, height, -distance);
        if (lerp_movement) {
            transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime * lerpSpeed);
        } else {
            transform.position = position;
        }
        transform.LookAt(target);
    }

}
