/*
 * On a Plasma_Spiral pickup, starts two coroutines that run at the same time. Each fires 30 pooled
 * "Fireblast - Ammo" shots, one every 0.03 s, about 0.9 s in all. The two turn in opposite
 * directions, forming a double spiral.
 */
using System.Collections;
using UnityEngine;

public class Plasma_Spiral : MonoBehaviour
{
	private void OnEnable()
	{
		EventManager.OnDropPickupEvent += this.LaunchSpiral;
	}
	private void OnDisable()
	{
		EventManager.OnDropPickupEvent -= this.LaunchSpiral;
	}

	private void LaunchSpiral(Drop_Control.Drop_TYPES type)
	{
		if (type == Drop_Control.Drop_TYPES.Plasma_Spiral)
		{
			base.StartCoroutine(this.ShootUp());
			base.StartCoroutine(this.ShootDown());
		}
	}

	private IEnumerator ShootUp()
	{
		int i = 0;
		while (i < this.volleys)
		{
			GameObject blast = this.pools.GetObjectFromPool("Fireblast - Ammo");
			Quaternion qua = blast.transform.localRotation;
			// The step is 720 / 30 = 24 degrees, so shot 15 lands at 360 and the spiral goes round
			// twice; integer division would truncate the step if volleys did not divide 720.
			qua.eulerAngles = new Vector3(0f, 0f, 720 / this.volleys * i);
			blast.transform.position = base.transform.position;
			blast.transform.localRotation = qua;
			blast.SetActive(true);
			blast.GetComponent<Rigidbody2D>().AddForce(qua * Vector3.right * this.speed);
			yield return new WaitForSeconds(0.03f);
			i++;
		}
	}

	private IEnumerator ShootDown()
	{
		int i = 0;
		while (i < this.volleys)
		{
			GameObject blast = this.pools.GetObjectFromPool("Fireblast - Ammo");
			Quaternion qua = blast.transform.localRotation;
			// Negating the Euler angles mirrors ShootUp, so shot 1 points at -24 degrees instead
			// of 24.
			qua.eulerAngles = new Vector3(0f, 0f, 720 / this.volleys * i) * -1f;
			blast.transform.position = base.transform.position;
			blast.transform.localRotation = qua;
			blast.SetActive(true);
			blast.GetComponent<Rigidbody2D>().AddForce(qua * Vector3.right * this.speed);
			yield return new WaitForSeconds(0.03f);
			i++;
		}
	}

	public Pools pools;

	private int volleys = 30;

	private float speed = 30f;
}
