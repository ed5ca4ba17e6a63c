/*
 * A component with one empty method, so calling it has no effect.
 */
using UnityEngine;

public class Engine : MonoBehaviour 
{
	void OnParentDestroyed()
	{
	}
}
