/*
 * Fires pooled bullets from this point while the parent Weapon's fire event is on. Each fire event
 * starts or stops one coroutine, which waits firstShotDelay and then repeats bursts of shots until
 * the flag is cleared. Each shot takes a bullet from the Pools object by prefab name, aims it with
 * random spread, emits particles, plays the sound and can show a muzzle flash.
 */
using UnityEngine;
using System;
using System.Collections;

public class WeaponShootingPoint : MonoBehaviour {

	[Range (0, 180)]	public float angleRange;	// угол разлета пули
	[Range (0, 2)]		public float rateOfFire = 0.5f; // скорострельность
	[Range (0, 50)]		public int particlesPerShot = 1;
	[Range (1,99)]		public int bulletsInSequence = 1;
	[Range (0, 9)]		public float sequenceRateOfFire = 0.1f;
	[Range (0, 2)]		public float firstShotDelay;

	public GameObject defaultBulletPrefab;
	public GameObject muzzleFlashPrefab;

	IEnumerator RepeatingFiring;
	Weapon weapon;
	Pools pools;
	ParticleSystem particleSystem;
	AudioSource audioSource;
	bool repeatingFire;

	
	void Awake ()
	{
		CacheComponents();
	}

	void CacheComponents ()
	{
		pools = GameObject.FindGameObjectWithTag("Pools").GetComponent<Pools> ();
		particleSystem = GetComponentInChildren<ParticleSystem> ();
		weapon = GetComponentInParent<Weapon> ();
		audioSource = GetComponentInChildren<AudioSource> ();
		// Fire() is called only here, so every later start and stop acts on this one enumerator.
		RepeatingFiring = Fire ();
	}

	void OnEnable ()
	{
		weapon.OnFire += RepeatingFire;
	}

	void OnDisable ()
	{
		weapon.OnFire -= RepeatingFire;
		// Deactivating stops the firing coroutine, so the next fire event has to start it again.
		repeatingFire = false;
	}

	void RepeatingFire (bool isEnabled)
	{
		bool wasFiring = repeatingFire;
		repeatingFire = isEnabled;
		// Starting only on an off-to-on change keeps repeated true events from running two copies.
		if (isEnabled && !wasFiring){
			StartCoroutine(RepeatingFiring);
		}
		else if (!isEnabled){
			StopCoroutine(RepeatingFiring);
		}
	}

	IEnumerator Fire()
	{
		yield return new WaitForSeconds(firstShotDelay);

		// The flag is checked only between bursts, so a started burst finishes unless the
		// coroutine is stopped.
		while (repeatingFire) {

			for (int i=0; i<bulletsInSequence; i++){
				FireBullet();
				if (bulletsInSequence > 1)
					yield return new WaitForSeconds(sequenceRateOfFire);
			}

			// With 3 bullets, 0.1 and 0.5, shots go out at 0, 0.1 and 0.2, and the next burst
			// starts at 0.8.
			yield return new WaitForSeconds(rateOfFire); }
	}

	void FireBullet()
	{
		GameObject bullet = pools.GetObjectFromPool(defaultBulletPrefab.name);
		ModifyBullet (bullet);
		bullet.transform.rotation = Quaternion.Euler (GetAngle ());
		bullet.transform.position = transform.position;

		particleSystem.Emit (particlesPerShot);

		audioSource.Play();

		bullet.SetActive (true);

		if (muzzleFlashPrefab != null){
			GameObject flash = pools.GetObjectFromPool(muzzleFlashPrefab.name);
			flash.transform.position = bullet.transform.position;
			flash.SetActive(true);
		}
	}

	void ModifyBullet (GameObject bullet)
	{
	}

	Vector3 GetAngle ()
	{
		// Adds a random Z offset within plus or minus half of angleRange to the point's own
		// rotation; for example, 30 gives -15 to 15 degrees.
		Vector3 calculatedAngle = new Vector3 (0, 0, UnityEngine.Random.Range(-angleRange/2, angleRange/2)) + transform.rotation.eulerAngles;

		return calculatedAngle;
	}
}
