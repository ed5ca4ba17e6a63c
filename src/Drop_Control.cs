using UnityEngine;

/// <summary>
/// A bonus that the player picks up by touching it; its type tells which attack it launches.
/// </summary>
public class Drop_Control : MonoBehaviour
{
	public enum Drop_TYPES
	{
		Fireblast,
		Plasma_Spiral
	}

	public Drop_TYPES type;

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "Player")
		{
			EventManager.PickUpDrop(this.type);
			base.gameObject.SetActive(false);
		}
	}
}
