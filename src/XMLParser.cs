using UnityEngine;
using System.Xml;
using System.IO;
using System.Xml.XPath;

public class XMLParser
{
	public XMLParser ()
	{
	}

	/// <summary>
	/// a_fileURL is a Resources path without extension; a missing asset makes textAsset null and the
	/// next line throws.
	/// </summary>
	public static XmlNodeList Parse(string a_fileURL, string a_pattern)
	{
		DebugUtils.Assert (a_fileURL != null);
		DebugUtils.Assert (a_pattern != null);

        TextAsset textAsset = (TextAsset)Resources.Load(a_fileURL, typeof(TextAsset));
		string text = textAsset.text;

		XmlDocument doc = new XmlDocument ();
		// With no resolver, external DTDs and entities are not fetched while loading.
		doc.XmlResolver = null;
		var reader = new StringReader (text);
		doc.Load (reader);

		return doc.SelectNodes (a_pattern);
	}
}
