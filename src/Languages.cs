using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the screen texts of the chosen language from Resources/Languages/&lt;language&gt;.xml.
/// </summary>
public class Languages
{
	private static readonly string[] files = { "English", "Dutch", "Chinese" };
	private XmlDocument xml;

	/// <summary>
	/// Loads the file of GameManager.LANGUAGE; an unknown value reads English.
	/// </summary>
	public void UpdateLanguageFiles()
	{
		int language = GameManager.LANGUAGE;
		string file = language >= 0 && language < files.Length ? files[language] : files[0];
		xml = new XmlDocument();
		xml.LoadXml(Resources.Load<TextAsset>("Languages/" + file).text);
	}

	/// <summary>
	/// Key to text of every item in the named category.
	/// </summary>
	public Dictionary<string, string> getListXMLCategory(string category)
	{
		Dictionary<string, string> list = new Dictionary<string, string>();
		foreach (XmlElement cat in xml.DocumentElement.GetElementsByTagName("category")) {
			if (cat.GetAttribute("name") == category) {
				foreach (XmlElement item in cat.GetElementsByTagName("item")) {
					list[item.GetAttribute("key")] = item.InnerText;
				}
			}
		}
		return list;
	}
}
