using UnityEngine;

/// <summary>
/// One stop of a WavePath: where it is, how fast to leave it, how long to wait there, and whether
/// to attack while waiting or moving.
/// </summary>
[System.Serializable]
public class WavePoint
{
	public Vector3 position;
	public float speed = 1f;
	public float waitTimer;
	public bool attackWhileWaiting;
	public bool attackWhileMoving;

	/// <summary>
	/// The way from this point to the next one; WavePath fills it.
	/// </summary>
	public Vector3[] waypoints;

	public Vector3[] GetTweenWaypoints()
	{
		return waypoints;
	}
}
