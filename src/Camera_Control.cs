/*
 * Moves the camera up and down to follow a tracked ship, keeping it inside a band of ±limit, and
 * lifts it briefly whenever a camera-shake event fires. Update calls CameraTracking every frame,
 * and the camera only moves once the ship leaves the middle half of the view. ShakeCamera raises
 * the camera, then SettleCamera lowers it again after the shake's duration. The shake subscription
 * is only active while the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class Camera_Control : MonoBehaviour {

    public Transform shipToTrack;
    Vector3 newPos;
    public float camera_SPD = 2.0f;
    public float limit = 2.5f;
    float shakeAmt = 2;
    /// <summary>
    /// This field hides the inherited transform property and stays null until Start fills it, so no
    /// shake or tracking may run before Start.
    /// </summary>
    Transform transform;
    Vector3 originalCameraPosition;

    void OnEnable() {
        EventManager.OnCameraShakeEvent += ShakeCamera;
    }

    void OnDisable() {
        EventManager.OnCameraShakeEvent -= ShakeCamera;
    }

    void ShakeCamera(float shakeDuration) {
        if (shakeAmt > 0) {
            // The lift is between 0.05 and 0.1 world units.
            float quakeAmt = UnityEngine.Random.Range(5f, 10f) / 100f;
            Vector3 pp = transform.position;
            pp.y += quakeAmt;
            transform.position = pp;
            StartCoroutine(SettleCamera(quakeAmt, shakeDuration));
        }
    }

    // Takes the lift back once the shake is over, no lower than the tracking's limit.
    IEnumerator SettleCamera(float quakeAmt, float shakeDuration) {
        yield return new WaitForSeconds(shakeDuration);
        Vector3 pp = transform.position;
        pp.y = Mathf.Max(pp.y - quakeAmt, -limit);
        transform.position = pp;
    }

    void Start() {
        transform = GetComponent<Transform>();
        newPos = transform.position;
        // This shrinks the band by the height of the collider's top above the camera. For example,
        // with limit 2.5 and a collider top 1.0 above the camera's y, limit becomes 1.5.
        limit -= GetComponent<Collider2D>().bounds.max.y - newPos.y;
    }

    void Update() {
        CameraTracking();
    }

    void CameraTracking() {
        newPos = transform.position;
        newPos.y = shipToTrack.position.y;
        Vector3 rel = Camera.main.WorldToViewportPoint(newPos);
        // The camera only follows when the ship's viewport y is below 0.25 or above 0.75, so small
        // moves near the middle leave it still.
        if (rel.y > 0.75f || rel.y < 0.25f) {
            // The target y is clamped into [-limit, limit], and the camera moves toward it at
            // camera_SPD units per second.
            if (newPos.y <= limit && newPos.y >= -limit) {
                transform.position = Vector3.MoveTowards(transform.position, newPos, Time.deltaTime * camera_SPD);
            } else if (newPos.y > limit) {
                newPos.y = limit;
                transform.position = Vector3.MoveTowards(transform.position, newPos, Time.deltaTime * camera_SPD);
            } else if (newPos.y < -limit) {
                newPos.y = -limit;
                transform.position = Vector3.MoveTowards(transform.position, newPos, Time.deltaTime * camera_SPD);
            }
        }
    }
}
