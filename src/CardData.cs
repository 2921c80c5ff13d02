using UnityEngine;

// One card row.
public class CardData {

	public string m_CardIcon = string.Empty;
	public int m_StarLevel;
}
