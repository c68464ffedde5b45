using UnityEngine;
using System.Xml;
using System.IO;
using UnityEngine.SocialPlatforms;
using System.Xml.XPath;

public class XMLParser
{
	public XMLParser ()
	{
	}

	/// <summary>
	/// a_fileURL is a Resources path without extension; a missing asset makes textl null and the
	/// next line throws.
	/// </summary>
	public static XmlNodeList Parse(string a_fileURL, string a_pattern)
	{
		DebugUtils.Assert (a_fileURL != null);
		DebugUtils.Assert (a_pattern != null);

        TextAsset textl = (TextAsset)Resources.Load(a_fileURL, typeof(TextAsset));
		string text = textl.text;

		XmlDocument doc = new XmlDocument ();
		// With no resolver, external DTDs and entities are not fetched while loading.
		doc.XmlResolver = null;
		var ss = new StringReader (text);
		doc.Load (ss);

		XmlNodeList nodeList = doc.SelectNodes (a_pattern);

		return nodeList;
	}
}
