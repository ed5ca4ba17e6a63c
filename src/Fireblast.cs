/*
 * When a Fireblast drop is picked up, fires volleys (20) pooled "Fireblast - Ammo" shots from this
 * position, all within one frame.
 */
using System.Collections;
using UnityEngine;

public class Fireblast : MonoBehaviour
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
		if (type == Drop_Control.Drop_TYPES.Fireblast)
		{
			base.StartCoroutine(this.Blast());
		}
	}

	private IEnumerator Blast()
	{
		int i = 0;
		while (i < this.volleys)
		{
			GameObject blast = this.pools.GetObjectFromPool("Fireblast - Ammo");
			Quaternion qua = blast.transform.localRotation;
			// The integer step is 720 / 20 = 36 degrees, and i from 0 to 19 covers two full turns,
			// so each of ten directions gets two shots.
			qua.eulerAngles = new Vector3(0f, 0f, 720 / this.volleys * i);
			blast.transform.position = base.transform.position;
			blast.transform.localRotation = qua;
			blast.SetActive(true);
			// Each shot is pushed along its rotated right axis with a force of speed.
			blast.GetComponent<Rigidbody2D>().AddForce(qua * Vector3.right * this.speed);
			i++;
		}
		yield return null;
	}

	public Pools pools;

	private int volleys = 20;

	private float speed = 20f;
}
