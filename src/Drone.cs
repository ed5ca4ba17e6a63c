/*
 * Uses the same orbit logic as Defender but slower, at 100 degrees per second, with all tuning
 * private; a level finish with a false outcome deactivates it.
 */
using UnityEngine;

public class Drone : MonoBehaviour
{
	private void OnEnable()
	{
		LevelEvents.OnLevelFinish += this.DeactivateDrones;
	}

	private void OnDisable()
	{
		LevelEvents.OnLevelFinish -= this.DeactivateDrones;
	}

	private void DeactivateDrones(bool outcome)
	{
		base.gameObject.SetActive(outcome);
	}

	private void Start()
	{
		// objectToOrbit is not assigned here, so it must be set in the inspector before Update
		// runs.
		this.thisTransform = base.transform;
	}

	private void Update()
	{
		this.thisTransform.RotateAround(this.objectToOrbit.position, this.orbitAxis, this.orbitRoationSpeed * Time.deltaTime);
		// The target point lies orbitRadius (0.3) from the centre along the current direction,
		// approached by Slerp at 15 times the frame time.
		this.orbitDesiredPosition = (this.thisTransform.position - this.objectToOrbit.position).normalized * this.orbitRadius + this.objectToOrbit.position;
		this.thisTransform.position = Vector3.Slerp(this.thisTransform.position, this.orbitDesiredPosition, Time.deltaTime * this.orbitRadiusCorrectionSpeed);
	}

	public Transform objectToOrbit;

	private Vector3 orbitAxis = Vector3.forward;

	private float orbitRadius = 0.3f;

	private float orbitRadiusCorrectionSpeed = 15f;

	private float orbitRoationSpeed = 100f;

	private float orbitAlignToDirectionSpeed = 5f;

	private Vector3 orbitDesiredPosition;

	private Vector3 previousPosition;

	private Vector3 relativePos;

	private Quaternion rotation;

	private Transform thisTransform;
}
