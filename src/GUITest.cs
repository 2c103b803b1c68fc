/*
 * Shows the localized "Hello" word in a centred 128×32 label, starts in Spanish, and switches the
 * language whenever one of the three flag-texture buttons is clicked.
 */
using UnityEngine;

public class GUITest : MonoBehaviour {
	public Texture EN;
	public Texture ES;
	public Texture FR;

	private void Start(){
		LocalizationManager.instance.SetLang("ES");
	}

	private void OnGUI(){
		GUI.Label(new Rect(Screen.width/2 - 128/2, Screen.height/2 - 32/2, 128, 32), LocalizationManager.instance.GetWord("Hello"));
		if(GUI.Button(new Rect(8,8,96,64), EN)) {
			LocalizationManager.instance.SetLang("EN");
		}
		if(GUI.Button(new Rect(8,80,96,64), ES)) {
			LocalizationManager.instance.SetLang("ES");
		}
		if(GUI.Button(new Rect(8,152,96,64), FR)) {
			LocalizationManager.instance.SetLang("FR");
		}
	}
}
