using UnityEngine;

// The battle screen; it opens on the friend-select step for a stage, or for an event slot.
public class BattleUI : MonoBehaviour {

	public int m_SelectStageID = -1;
	public int m_ActID = -1;
	public int m_ActIndex = -1;

	public void OnSelectFriendShow(int stageID)
	{
		m_SelectStageID = stageID;
		gameObject.SetActive(true);
	}
}
