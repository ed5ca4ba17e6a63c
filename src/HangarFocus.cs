/*
 * Raises the camera-focus event with this object's configured position and camera size when
 * StartCameraFocusEvent is called.
 */
using UnityEngine;

public class HangarFocus : MonoBehaviour {

    public Vector3 targetPosition;
    public float targetCameraSize;

	public void StartCameraFocusEvent()
    {
        EventManager.FocusCamera(targetPosition, targetCameraSize);
    }
}
