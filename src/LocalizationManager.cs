using UnityEngine;

/// <summary>
/// Texts for GUITest: SetLang loads the language file for "EN", "ES" or "FR", GetWord looks a key
/// up in it.
/// </summary>
public class LocalizationManager : MonoBehaviour {

	public static LocalizationManager instance;

	private LanguageUtils texts = new LanguageUtils ();

	void Awake () {
		instance = this;
	}

	// Any code other than ES or FR gets English.
	public void SetLang (string lang) {
		string file = "Language/english";
		if (lang == "ES")
			file = "Language/spanish";
		else if (lang == "FR")
			file = "Language/french";
		texts.language = Language.Deserialize (Resources.Load<TextAsset> (file).text);
	}

	public string GetWord (string key) {
		return texts.GetText (key);
	}
}
