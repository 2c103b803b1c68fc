using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The texts of one language, read from XML:
/// &lt;Language&gt;&lt;resources&gt;&lt;String&gt;&lt;key/&gt;&lt;value/&gt;&lt;/String&gt;...&lt;/resources&gt;&lt;/Language&gt;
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
