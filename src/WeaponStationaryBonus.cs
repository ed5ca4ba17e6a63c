/*
 * Raises fire rate while the weapon stands still. Each physics step it compares position with the
 * last step. It then moves a timer toward buildUpTime when still, or toward zero when moving, and
 * maps that timer onto the shooting point's burst delay.
 */
using UnityEngine;


[RequireComponent(typeof(WeaponShootingPoint))]
public class WeaponStationaryBonus : MonoBehaviour {
	
	void Awake ()
	{
		CacheComponents ();
		beginValue = wsp.rateOfFire;
	}

	void CacheComponents ()
	{
		wsp = GetComponent<WeaponShootingPoint> ();
	}

	void Start ()
	{
		prevPosition = transform.position;
		isMoving = true;
	}

	void FixedUpdate ()
	{
		// Together these two branches set isMoving to the result of DeltaExceeded.
		if (!isMoving && DeltaExceeded()){ isMoving = true; }
		else if (isMoving && !DeltaExceeded()) { isMoving = false; }

		prevPosition = transform.position;
		Controller ();
	}

	bool DeltaExceeded ()
	{
		Vector3 delta = transform.position - prevPosition;

		// This checks the summed size of the X and Y change per physics step.
		if (Mathf.Abs( delta.x) + Mathf.Abs( delta.y)> maxDelta)
						return true;
				return false;
	}

	void Controller ()
	{
		if (!isMoving) {
			// Each step adds deltaTime. With buildUpTime 2, reaching 2 takes 2 seconds.
			if (timePassed < buildUpTime){ timePassed += Time.deltaTime; }
			else {timePassed = buildUpTime; }
		}
		else if (isMoving) {
			// Scaling by buildUpTime/buildOutTime makes a full timer drain in buildOutTime
			// seconds.
			if (timePassed > 0) { timePassed -= Time.deltaTime * buildUpTime / buildOutTime; }
			else {timePassed = 0;}
			
		}
		// With the timer at 0 this gives beginValue; at buildUpTime it gives
		// beginValue/maxBonusMultiplier, so 0.5 and 3 gives a delay of about 0.167.
		wsp.rateOfFire = (beginValue + beginValue/maxBonusMultiplier) - ValueMapping.map (timePassed, 0, buildUpTime, beginValue /maxBonusMultiplier, beginValue);
	}
	
	public float maxDelta = 2;
	public float maxBonusMultiplier = 3;
	public float buildUpTime = 2;
	public float buildOutTime = 2;
	
	float beginValue;
	float timePassed;
	WeaponShootingPoint wsp;
	Vector3 prevPosition;
	
	public bool isMoving { get; set; }
}
