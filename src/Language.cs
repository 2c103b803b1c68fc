using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The texts of one language, read from an XML file in Resources/Language.
/// </summary>
public class Language {

	public class String {
		public string key;
		public string value;
	}

	public List<String> resources;

	public static Language Deserialize(string text) {
		return (Language)new XmlSerializer (typeof(Language)).Deserialize (new StringReader (text));
	}
}
