/*
 * Sets up DOTween and picks the Russian preview image for Russian or Ukrainian system languages,
 * the English one otherwise. It loads a localization text asset named after the language, then
 * loads scene index 1 after four seconds.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SplashScene : MonoBehaviour {

	public Image img;
	public Sprite enPreview;
	public Sprite ruPreview;
	private TextAsset newbyLanguage;

	void Start () {
		

		DOTween.Init(); // Need initialization (otherwise all OK!!!)
		// Capacity is set to 100 tweeners and 100 sequences.
		DOTween.SetTweensCapacity(100, 100);

		// For English, this asks Resources for Localization/English.xml.
		newbyLanguage = Resources.Load("Localization/" + DetectLanguage() + ".xml") as TextAsset;
		if ((DetectLanguage() == "Russian") || (DetectLanguage() == "Ukrainian")) {
			img.sprite = ruPreview; 			
		} else {
			img.sprite = enPreview; 
		}

		StartCoroutine(Delay());

    }

	public string DetectLanguage(){
		// Returns the SystemLanguage enum name, for example "Russian".
		return Application.systemLanguage.ToString();
	}

	IEnumerator Delay(){
		
		yield return new WaitForSeconds(4f); 

		Application.LoadLevel (1);
	}

}
