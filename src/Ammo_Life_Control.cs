/*
 * Deactivates the object instead of destroying it, so it stays in the scene.
 */
using UnityEngine;

public class Ammo_Life_Control : MonoBehaviour
{
	public void DestroyMe()
	{
		base.gameObject.SetActive(false);
	}
}
