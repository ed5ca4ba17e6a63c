using UnityEngine;

/// <summary>
/// An obstacle that can spin about z, removes itself on leaving the Combat Area collider, and
/// raises OnDestroyed when Destroyed is called.
/// </summary>
public class Obstacle : MonoBehaviour, IDestroyable {

	public bool indestructible = false;
	public bool rotation = false;
	public float rotationSpeed = 1f;

	public event System.Action OnDestroyed;

	// Update is called once per frame
	void Update () 
	{
		if(rotation)
		{
			// rotationSpeed is in degrees per second.
			transform.Rotate(Vector3.forward * Time.deltaTime * rotationSpeed);
		}
	}

	void OnTriggerExit2D( Collider2D coll ) {

		if(coll.tag == "Combat Area")
		{
			// Leaving the area destroys the object without raising OnDestroyed, so no Score is
			// posted.
			Destroy(gameObject);
		}
	}
	
	public void Destroyed()
	{
		Debug.Log(gameObject.name + " as obstacle was destroyed!");

		if (OnDestroyed != null)
		{
			OnDestroyed();
		}
	}
}
