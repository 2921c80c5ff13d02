using UnityEngine;

// The player's progress through the normal stages.
public class StageInfo {

	public int currentNormalStageID;
}
