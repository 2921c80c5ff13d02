/*
 * Decodes the text table once, on first use, and looks texts up by the id's decimal string.
 * GetStringWithArgs then fills the {0}, {1} placeholders from args.
 */
using UnityEngine;
using System.Collections;

// UI texts by id, from the Resources table "Lang" ({"id":"text",...}).
public class LangManager {

	private Hashtable m_Strings;

	public string GetString(int id)
	{
		if (m_Strings == null)
		{
			TextAsset asset = Resources.Load("Lang", typeof(TextAsset)) as TextAsset;
			m_Strings = (Hashtable)MiniJSON.JsonDecode(asset.text);
		}

		object text = m_Strings[id.ToString()];
		// A missing id logs a warning and returns an empty string. Formatting that empty string
		// with args also gives an empty string.
		if (text == null)
		{
			Utility.DebugLogWarning("LangManager: no string " + id);
			return string.Empty;
		}
		return text.ToString();
	}

	public string GetStringWithArgs(int id, string[] args)
	{
		// Example: "Gain {0} gold" with args {"5"} gives "Gain 5 gold". A placeholder index beyond
		// args throws FormatException.
		return string.Format(GetString(id), args);
	}
}
