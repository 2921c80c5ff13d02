/*
 * Plain row of one stage's values, filled by StageManager from the stage table.
 */
using UnityEngine;

// One stage row.
public class StageData {

	public int StageID;
	public string StageName = string.Empty;
	public string StageIcon = string.Empty;
	public int needEnergy;
	public int preStageID;
}
