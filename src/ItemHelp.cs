/*
 * Fills one help row with an entry's title and head icon, keeps the entry id, and on click counts
 * a help read and passes that id to the owner's callback.
 */
using UnityEngine;

public class ItemHelp : MonoBehaviour {
	public GameObject IconSlot;
	public UILabel NameLabel;
	/// <summary>
	/// Stays -1 until SetData runs, so clicks before then do nothing.
	/// </summary>
	private int m_Index=-1;
	public delegate void OnItemClick(int index);
	public OnItemClick m_OnItemClick;
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	public void SetData(HelpData data)
	{
		NameLabel.text = data.m_title;
		GameObject icon = Globals.Instance.IconManager.GetHeadIcon(data.m_icon,-1,0);
		if(icon!=null)
		{
			icon.transform.parent = IconSlot.transform;
			icon.transform.localPosition = new Vector3(0,0,-1);
		}
		m_Index = data.m_id;
	}
	/*select a define help*/
	public void OnClick()
	{
		if(m_OnItemClick!=null && m_Index != -1)
		{
			Globals.Instance.DataAnalysisManager.CollectReadHelpTimes ();
			m_OnItemClick.Invoke(m_Index);
		}
	}
}
