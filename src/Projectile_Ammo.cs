/*
 * Each time the shot is enabled, gives it one push along its right axis by Ammo.ammo_Speed.
 */
using UnityEngine;

public class Projectile_Ammo : MonoBehaviour
{
	private void Awake()
	{
		this.ammo_Parameters = base.GetComponent<Ammo>();
	}

	private void OnEnable()
	{
		base.GetComponent<Rigidbody2D>().AddForce(base.transform.right * this.ammo_Parameters.ammo_Speed);
	}

	private Ammo ammo_Parameters;
}
