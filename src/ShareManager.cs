using UnityEngine;

// Keeps what a share needs: the last boss stage fought.
public class ShareManager {

	public void SaveBossStageInfo(string stageName, string stageBoss)
	{
		PlayerPrefs.SetString("BossStageName", stageName);
		PlayerPrefs.SetString("BossStageIcon", stageBoss);
	}
}
