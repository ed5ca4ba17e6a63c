/*
 * Quit dialog: Yes ends the application, and No sends a pointer click to this same object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ExitWindow : MonoBehaviour {
	public Button buttonYes;
	public Button buttonNo;

	void Start () {
		buttonYes.onClick.AddListener (() => {
			Application.Quit();
		});
		
		buttonNo.onClick.AddListener (() => {
			// The click is simulated with no real pointer.
			ExecuteEvents.Execute(gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
		});
	}
}
