/*
 * Shows each notification text raised while the object is enabled, and fires the "Show" animation
 * trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notification_UI : MonoBehaviour {

	Text text;
	Animator animator;

	/// <summary>
	/// The Text and Animator must be on this same GameObject.
	/// </summary>
	void Awake () {
		text = GetComponent<Text>();
		animator = GetComponent<Animator>();
	}
	
	void OnEnable() {
		EventManager.OnNotificationTextUpdate += Update_Text;
	}
	
	void OnDisable() {
		EventManager.OnNotificationTextUpdate -= Update_Text;
	}
	
	void Update_Text(string newText) {
		text.text = newText;
		animator.SetTrigger("Show");
	}
}
