/*
 * Destroys the GameObject this component sits on when DestroyMe is called.
 */
using UnityEngine;

public class PopUp_Behavior : MonoBehaviour {
	public void DestroyMe() {
		Destroy(this.gameObject);
	}
}
