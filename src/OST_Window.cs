/*
 * Turns PrefsManager.OST on or off and greys out the label of whichever option is inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class OST_Window : MonoBehaviour {
	public Text textON;
	public Text textOFF;
	public Button buttonON;
	public Button buttonOFF;

	/// <summary>
	/// The labels are refreshed at start and after each click, so they always match the stored
	/// value.
	/// </summary>
	void Start () {
		GetCurrentState();

		buttonON.onClick.AddListener (() => {
			PrefsManager.OST = true;
			GetCurrentState();
		});
		
		buttonOFF.onClick.AddListener (() => {
			PrefsManager.OST = false;
			GetCurrentState();
		});
	}

	/// <summary>
	/// The active label is white and the other is half-grey.
	/// </summary>
	private void GetCurrentState() {
		if(PrefsManager.OST)
		{
			textON.color = new Color(1,1,1);
			textOFF.color = new Color(0.5f, 0.5f, 0.5f);
		}

		if(!PrefsManager.OST)
		{
			textON.color = new Color(0.5f, 0.5f, 0.5f);
			textOFF.color = new Color(1,1,1);
		}
	}
}
