/*
 * Loads the localized string table for the device language and looks up texts by key; GetText
 * reads the table that Load stores on the instance it returns. XML helpers turn a text asset into
 * a document and a document back into a string.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Text;
using System.IO;

public class LanguageUtils {
	public Language language;
	private static LanguageUtils instance;

	public LanguageUtils() {
		
	}
	
	private static string GetString(XmlDocument xmlDoc) {
		using (StringWriter sw = new StringWriter()) {
			using (XmlWriter xw = XmlWriter.Create(sw)) {
				xmlDoc.WriteTo(xw);
				xw.Flush();
				return sw.GetStringBuilder().ToString();
			}
		}
	}

	private static XmlDocument loadXml(TextAsset xmlFile) {
		MemoryStream stream = new MemoryStream(xmlFile.bytes);
		XmlReader reader = XmlReader.Create(stream);
		XmlDocument doc = new XmlDocument();
		try {
			doc.Load(reader);
		} catch (Exception e) {
			Debug.Log("Error loading "+ xmlFile.name+":\n"+e);
		}
		finally {
			Debug.Log(xmlFile.name + " loaded");
		}
		return doc;
	}

	public static string UTF8ByteArrayToString(byte[] characters) {
		
		UTF8Encoding encoding = new UTF8Encoding();
		return encoding.GetString(characters, 0, characters.Length);
	}

	public static LanguageUtils Load() {
		LanguageUtils language = new LanguageUtils ();

		// Spanish systems get the Spanish table; every other language falls back to English.
		if (Application.systemLanguage == SystemLanguage.Spanish) {
			TextAsset spanish = Resources.Load<TextAsset> ("Language/spanish");
			language.language = Language.Deserialize(spanish.text);
		} else {
			TextAsset english = Resources.Load<TextAsset>("Language/english");
			language.language = Language.Deserialize (english.text);
		}

		return language;
	}

	public string GetText(string key) {
		// Linear scan that returns the first matching entry; unknown keys yield an empty string.
		foreach(Language.String s in language.resources){
			if(s.key.Equals(key))
				return s.value;
		}
		return string.Empty;
	}
}
