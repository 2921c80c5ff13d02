using UnityEngine;

// One help topic.
public class HelpData {

	public int m_id;
	public string m_title = string.Empty;
	public string m_icon = string.Empty;
}
