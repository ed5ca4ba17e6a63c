/*
 * Every frame, each plane eases toward a sideways offset from device tilt, and later planes move
 * further.
 */
using UnityEngine;

public class HangarParalax : MonoBehaviour {
	public RectTransform[] hangarPlanes;
	Vector2 newPos = Vector2.zero;

	void Update () {
		for (int i = 0; i < hangarPlanes.Length; i++) {
			// With tilt 0.5, plane 0 targets 4.5 and plane 1 targets 9.
			newPos = new Vector2(Input.acceleration.x * 9 * (i + 1), 0);
			hangarPlanes[i].anchoredPosition = Vector2.Lerp(hangarPlanes[i].anchoredPosition, newPos, Time.deltaTime);
		}
	}
}
