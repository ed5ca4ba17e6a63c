/*
 * Glides and zooms the hangar's orthographic camera toward a requested position and size when a
 * focus event arrives, and cancels any glide when a ship launches.
 */
using UnityEngine;
using System.Collections;

public class HangarCamera : MonoBehaviour {

    void OnEnable() {
        EventManager.OnCameraFocus += CameraFocus;
        MenuEvents.LaunchShipEvent += LaunchShip;
    }

    void OnDisable() {
        EventManager.OnCameraFocus -= CameraFocus;
        MenuEvents.LaunchShipEvent -= LaunchShip;
    }

    void LaunchShip() {
        StopAllCoroutines();
    }

    void CameraFocus(Vector3 targetPosition, float targetCameraSize) {
        // Stopping the earlier coroutines first keeps an unfinished glide or zoom from fighting
        // the new target.
        StopAllCoroutines();
        StartCoroutine(Move(targetPosition));
        StartCoroutine(Zoom(targetCameraSize));
    }
    
    IEnumerator Move(Vector3 targetPosition) {
        while (transform.position != targetPosition) {
            // Each frame covers a fraction of the remaining distance equal to 3 × deltaTime, so
            // the camera eases in and slows near the target.
            transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * 3);
            yield return null;
        }
    }

    IEnumerator Zoom(float targetCameraSize) {
        Camera cmr = GetComponent<Camera>();
        while (cmr.orthographicSize != targetCameraSize) {
            cmr.orthographicSize = Mathf.Lerp(cmr.orthographicSize, targetCameraSize, Time.deltaTime * 3);
            yield return null;
        }
    }
}
