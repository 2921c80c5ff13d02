using UnityEngine;

// Which card a head icon shows.
public class CardHeadInfo : MonoBehaviour {

	public int m_CardID;
	public int m_Level;
}
