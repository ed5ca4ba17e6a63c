/*
 * A crate drifts left and hands its objectToHold to the player's WeaponManager once the player has
 * stayed in contact for grabTime seconds. Entering the player trigger starts the BeingGrabbed
 * coroutine. Leaving clears beingGrabbed, which ends the loop and hides the border and the
 * progress bar. A finished grab plays the Open trigger, blinks the border, spawns the weapon and
 * destroys the crate.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class DropableObject : MonoBehaviour
{
	private void Start()
	{
		this.border.gameObject.SetActive(false);
		this.DisableAllChildren();
	}

	private void Update()
	{
		if (!this.beingGrabbed)
		{
			base.transform.Translate(Vector3.left * this.speed * Time.deltaTime);
			return;
		}
		// While a grab is in progress the crate drifts at half speed.
		base.transform.Translate(Vector3.left * (this.speed * 0.5f) * Time.deltaTime);
	}

	private IEnumerator BeingGrabbed(WeaponManager wp)
	{
		this.border.gameObject.SetActive(true);
		float timePassed = 0f;
		bool grabFinished = false;
		while (this.beingGrabbed)
		{
			timePassed += Time.deltaTime;
			// The bar child whose index is the integer part of the mapped progress is switched on;
			// earlier children are never switched off during the grab, so the bar fills up.
			this.ChildActive((int)ValueMapping.map(timePassed, 0f, this.grabTime, 0f, 4f), true);
			if (timePassed >= this.grabTime)
			{
				// Clearing beingGrabbed here ends the loop and also returns the crate to full
				// drift speed during the blink.
				this.beingGrabbed = false;
				grabFinished = true;
			}
			yield return null;
		}
		// Six fades of 0.1 s each give 0.6 s of blinking before the weapon appears.
		float blinkTime = 0.1f;
		if (grabFinished)
		{
			base.GetComponent<Animator>().SetTrigger("Open");
			yield return this.border.DOFade(0.5f, blinkTime).Play().WaitForCompletion();
			yield return this.border.DOFade(1f, blinkTime).Play().WaitForCompletion();
			yield return this.border.DOFade(0.5f, blinkTime).Play().WaitForCompletion();
			yield return this.border.DOFade(1f, blinkTime).Play().WaitForCompletion();
			yield return this.border.DOFade(0.5f, blinkTime).Play().WaitForCompletion();
			yield return this.border.DOFade(1f, blinkTime).Play().WaitForCompletion();
			wp.SpawnWeapon(this.objectToHold);
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			this.border.gameObject.SetActive(false);
			this.DisableAllChildren();
		}
	}

	private void OnBecameInvisible()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnTriggerEnter2D(Collider2D collided)
	{
		// The beingGrabbed guard prevents a second coroutine from starting while one runs.
		if (collided.tag == "Player" && !this.beingGrabbed)
		{
			this.beingGrabbed = true;
			base.StartCoroutine(this.BeingGrabbed(collided.GetComponent<WeaponManager>()));
		}
	}

	private void OnTriggerExit2D(Collider2D collided)
	{
		if (collided.tag == "Player" && this.beingGrabbed)
		{
			this.beingGrabbed = false;
		}
	}

	private void ChildActive(int childId, bool isActive)
	{
		this.bar.transform.GetChild(childId).gameObject.SetActive(isActive);
	}

	private void DisableAllChildren()
	{
		for (int i = 0; i < this.bar.transform.childCount; i++)
		{
			this.ChildActive(i, false);
		}
	}

	public GameObject objectToHold;

	public CanvasGroup border;

	private bool beingGrabbed;

	public RectTransform bar;

	public float grabTime = 0.8f;

	private float speed = 1f;
}
