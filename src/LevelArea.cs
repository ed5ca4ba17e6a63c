/*
 * Slides the object toward x = levelWidth, keeping its starting height. Its speed is constant and
 * set so that covering the distance from the origin to (levelWidth, levelHeight) would take
 * levelTime seconds.
 */
using UnityEngine;

public class LevelArea : MonoBehaviour 
{
	Vector2 levelStart = Vector2.zero;
	public float levelTime = 50f;
	public float segmentTime = 5f;
	Vector2 levelEnd;
	Vector2 levelEndMoveTo;
	public float 
		levelHeight,
		levelWidth,
		xOffset;

	//Launches a function once OBJECT is instantiated
	void Start()
	{
		levelEnd.x = levelWidth;
		levelEnd.y = levelHeight;
		
		levelEndMoveTo.x = levelWidth;
		levelEndMoveTo.y = transform.position.y;
	}

	void Update()
	{

		// For example, width 300, height 0 and time 50 give 6 units per second.
		float levelSpeed = Vector2.Distance(levelStart, levelEnd) / levelTime;

		transform.position = Vector2.MoveTowards(transform.position, levelEndMoveTo, Time.deltaTime * levelSpeed);
	}

}
