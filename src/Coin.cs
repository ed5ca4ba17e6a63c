/*
 * A coin glides to a spawn point and then drifts left. When the player touches it, it is counted
 * once and flies into the player. It is then parked at y = 100, cleared and deactivated, so it can
 * be enabled again.
 */
using System.Collections;
using UnityEngine;

public class Coin : MonoBehaviour
{
	public void SetPos(Vector3 spawnPosition)
	{
		base.StartCoroutine(this.GoToSpawn(spawnPosition));
	}

	private IEnumerator GoToSpawn(Vector3 spawnPosition)
	{
		// The glide runs at 2 units per second and stops once a player claims the coin, the point
		// is reached, or spawned is already set.
		while (this.player == null && base.transform.position != spawnPosition && !this.spawned)
		{
			base.transform.position = Vector3.MoveTowards(base.transform.position, spawnPosition, Time.deltaTime * 2f);
			yield return null;
		}
		this.spawned = true;
	}

	private void Update()
	{
		if (this.spawned)
		{
			// Homing runs at 10 units per second with the physics velocity zeroed; in frames where
			// the player is not yet reached, the leftward Translate below still applies.
			if (this.player != null && base.transform.position != this.player.transform.position)
			{
				base.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				base.transform.position = Vector3.MoveTowards(base.transform.position, this.player.transform.position, Time.deltaTime * 10f);
			}
			if (this.player != null && base.transform.position == this.player.transform.position)
			{
				this.Reset();
				return;
			}
			base.transform.Translate(Vector3.left * Time.deltaTime * 1f);
		}
	}

	/// <summary>
	/// Also called when the coin leaves view, so an uncollected coin is recycled without being
	/// counted.
	/// </summary>
	private void Reset()
	{
		base.transform.position = new Vector3(0f, 100f, 0f);
		this.player = null;
		this.spawned = false;
		base.gameObject.SetActive(false);
	}

	private void OnBecameInvisible()
	{
		this.Reset();
	}

	/// <summary>
	/// Skips the spawn glide and flies into the player. Player is already set, so OnTriggerEnter2D
	/// will not count this coin: it is counted here, once.
	/// </summary>
	public void DroppedFromBoss(GameObject player)
	{
		this.spawned = true;
		this.player = player;
		LevelEvents.PickUpCoin(1);
		PrefsManager.Coins++;
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		// The player == null check stops a coin that is already homing from being counted twice.
		if (collider.tag == "Player" && this.player == null)
		{
			LevelEvents.PickUpCoin(1);
			PrefsManager.Coins++;
			this.player = collider.gameObject;
			base.GetComponent<AudioSource>().Play();
		}
	}

	public GameObject player;

	private Vector3 spawnPosition;

	private bool spawned;

	public bool spinBonus = true;
}
