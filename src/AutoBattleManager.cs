using UnityEngine;

// Auto battle state: on or off, and the stage it fights.
public class AutoBattleManager {

	public int battleStageID = 0;
	public bool m_IsAutoBattle = false;

	public void enableAutoBattle(bool enable)
	{
		m_IsAutoBattle = enable;
	}
}
