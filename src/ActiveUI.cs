/*
 * Treats a stage as passed when its id is below the main player's current normal stage id.
 */
using UnityEngine;

// The event screen.
public class ActiveUI : MonoBehaviour {

	public bool isStagePassed(int stageID)
	{
		PlayerPropertyMain pm = Globals.Instance.PlayerManager.GetMainPlayer().m_property.m_mainPro;
		return stageID < pm.m_StageInfo.currentNormalStageID;
	}
}
