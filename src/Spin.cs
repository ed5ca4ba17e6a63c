/*
 * Rotates the object about z at 50 degrees per second.
 */
using UnityEngine;

public class Spin : MonoBehaviour {

	void Update () 
	{
		transform.Rotate(Vector3.forward * Time.deltaTime * 50);
	}
}
