/*
 * Orbits its parent in the 2D plane. While enabled it listens for level finish and stays active
 * only when the outcome is true.
 */
using UnityEngine;

public class Defender : MonoBehaviour
{
	private void OnEnable()
	{
		LevelEvents.OnLevelFinish += this.DeactivateDefenders;
	}

	private void OnDisable()
	{
		LevelEvents.OnLevelFinish -= this.DeactivateDefenders;
	}

	private void DeactivateDefenders(bool outcome)
	{
		base.gameObject.SetActive(outcome);
	}

	private void Start()
	{
		// The parent overrides any inspector value of objectToOrbit, so a defender must be a child
		// of what it circles.
		this.objectToOrbit = base.transform.parent;
		this.thisTransform = base.transform;
	}

	private void Update()
	{
		this.thisTransform.RotateAround(this.objectToOrbit.position, this.orbitAxis, this.orbitRoationSpeed * Time.deltaTime);
		// After rotating at orbitRoationSpeed degrees per second (300 by default), the position is
		// pulled toward the point orbitRadius from the centre along the current direction; a
		// defender 0.5 away aims for 0.3 away.
		this.orbitDesiredPosition = (this.thisTransform.position - this.objectToOrbit.position).normalized * this.orbitRadius + this.objectToOrbit.position;
		this.thisTransform.position = Vector3.Slerp(this.thisTransform.position, this.orbitDesiredPosition, Time.deltaTime * this.orbitRadiusCorrectionSpeed);
	}

	public Transform objectToOrbit;

	private Vector3 orbitAxis = Vector3.forward;

	public float orbitRadius = 0.3f;

	public float orbitRadiusCorrectionSpeed = 15f;

	public float orbitRoationSpeed = 300f;

	public float orbitAlignToDirectionSpeed = 5f;

	private Vector3 orbitDesiredPosition;

	private Vector3 previousPosition;

	private Vector3 relativePos;

	private Quaternion rotation;

	private Transform thisTransform;
}
