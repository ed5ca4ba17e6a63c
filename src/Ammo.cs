/*
 * Handles shots for both sides, choosing its behaviour from its own tag. On trigger contact it
 * damages every IDamageable on the target and pulls a hit effect from the shared Pools object.
 * After a hit or on leaving the combat area, player ammo is deactivated, and enemy ammo is moved
 * off-screen and removed through BulletScript.RemoveBullet. Start must run before any hit, because
 * DealDamage uses the cached pools.
 */
using System;
using Pixelnest.BulletML;
using UnityEngine;
using UnityEngine.UI;

public class Ammo : MonoBehaviour, IDamageDealer
{
	private void Start()
	{
		this.animator = base.GetComponent<Animator>();
		// The Pools component is looked up by tag once, so an object tagged "Pools" must exist in
		// the scene when this starts.
		this.pools = GameObject.FindGameObjectWithTag("Pools").GetComponent<Pools>();
	}

	public void DeactivateMe()
	{
		this.ResetPosition();
		// Only player ammo is deactivated here; enemy ammo is just parked at (0, 100).
		if (base.tag == "Player_Ammo")
		{
			base.gameObject.SetActive(false);
		}
	}

	private void ResetPosition()
	{
		base.transform.position = Vector2.up * 100f;
	}

	private void OnDisable()
	{
		// The collider is re-enabled on disable, so a shot that is reused starts out collidable.
		base.GetComponent<Collider2D>().enabled = true;
		base.CancelInvoke();
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		if (collider.tag == "Combat Area")
		{
			if (base.tag == "Enemy_Ammo")
			{
				base.GetComponent<BulletScript>().RemoveBullet();
				return;
			}
			this.DeactivateMe();
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		// Obstacles react to either kind of ammo; otherwise player ammo reacts only to enemies,
		// and enemy ammo only to the player or defenders.
		if ((collider.tag == "Enemy" && base.tag == "Player_Ammo") || (collider.tag == "Obstacle" || (collider.tag == "Player" && base.tag == "Enemy_Ammo") || (collider.tag == "Defender" && base.tag == "Enemy_Ammo")))
		{
			foreach (IDamageable damageable in collider.GetComponents<IDamageable>())
			{
				this.DealDamage(this.ammo_Damage, damageable);
			}
			if (!this.pierce)
			{
				base.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			}
		}
	}

	public void DealDamage(float dmg, IDamageable target)
	{
		target.ReceiveDamage(this.ammo_Damage);
		GameObject objectFromPool = this.pools.GetObjectFromPool(this.hitEffect.name);
		objectFromPool.transform.position = base.transform.position;
		// A piercing shot places the effect but does not activate it, and keeps flying.
		if (!this.pierce)
		{
			objectFromPool.SetActive(true);
		}
		if (base.tag == "Enemy_Ammo")
		{
			this.ResetPosition();
			base.GetComponent<BulletScript>().RemoveBullet();
		}
		else if (base.tag == "Player_Ammo" && !this.pierce)
		{
			base.gameObject.SetActive(false);
		}
		// The random hit clip is only assigned to the AudioSource here, not played.
		base.GetComponent<AudioSource>().clip = this.hitSfxs[UnityEngine.Random.Range(0, this.hitSfxs.Length)];
	}

	public Vector2 direction;

	public float ammo_Speed = 1f;

	public float ammo_Damage = 1f;

	private Animator animator;

	public GameObject hitEffect;

	public AudioClip[] hitSfxs;

	public bool pierce;

	private Pools pools;
}
