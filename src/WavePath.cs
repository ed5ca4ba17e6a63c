using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A path that enemies follow point by point, in world positions.
/// </summary>
public class WavePath : MonoBehaviour {

	public List<WavePoint> points = new List<WavePoint>();
	public bool destroyOnFinish;

	void Awake ()
	{
		// Each point leads to the next one.
		for (int i = 0; i < points.Count - 1; i++)
		{
			points[i].waypoints = new Vector3[] { points[i + 1].position };
		}
	}
}
