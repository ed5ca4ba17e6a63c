/*
 * GetString reads Application.systemLanguage on every call, so a change of language is picked up
 * at once. Load parses a language's file only the first time that language is seen, and the parsed
 * table stays cached for the rest of the run.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Strings from Resources/Localization/&lt;system language&gt;.xml (English when there is no such
/// file), loaded once per language. A missing key gives the key itself.
/// </summary>
public static class Localisation
{
    static Dictionary<string, Dictionary<string, string>> languages = new Dictionary<string, Dictionary<string, string>>();

    public static string GetString(string key)
    {
        string language = Application.systemLanguage.ToString();

        if (!languages.ContainsKey(language))
        {
            languages[language] = Load(language);
        }

        string value;
        return languages[language].TryGetValue(key, out value) ? value : key;
    }

    static Dictionary<string, string> Load(string language)
    {
        TextAsset file = Resources.Load("Localization/" + language) as TextAsset;
        if (file == null)
        {
            file = Resources.Load("Localization/English") as TextAsset;
        }

        XmlDocument xml = new XmlDocument();
        // If the English file is missing too, file is still null here and reading its text throws.
        xml.LoadXml(file.text);

        Dictionary<string, string> strings = new Dictionary<string, string>();
        // Every string element anywhere under the root element counts, and a key repeated in the
        // file keeps the text of its last occurrence.
        foreach (XmlElement node in xml.DocumentElement.GetElementsByTagName("string"))
        {
            strings[node.GetAttribute("key")] = node.InnerText;
        }
        return strings;
    }
}
