/*
 * Loads the stage table once into two dictionaries keyed by stage id: one holds the rows and one
 * holds the isBig flags. GetStageData returns the row and gives the flag through its out
 * parameter. An unknown id gives null with isBig false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Stage rows from the Resources table "Stage"; a big stage is marked isBig.
public class StageManager {

	private Dictionary<int, StageData> m_Stages;
	private Dictionary<int, bool> m_BigStages;

	public StageData GetStageData(int stageID, out bool isBig)
	{
		if (m_Stages == null)
		{
			// Both dictionaries are assigned before parsing, so a failed load is not retried on
			// later calls.
			m_Stages = new Dictionary<int, StageData>();
			m_BigStages = new Dictionary<int, bool>();

			TextAsset asset = Resources.Load("Stage", typeof(TextAsset)) as TextAsset;
			ArrayList rows = (ArrayList)MiniJSON.JsonDecode(asset.text);
			foreach (Hashtable row in rows)
			{
				StageData sd = new StageData();
				sd.StageID = int.Parse(row["StageID"].ToString());
				sd.StageName = row["StageName"].ToString();
				sd.StageIcon = row["StageIcon"].ToString();
				sd.needEnergy = int.Parse(row["needEnergy"].ToString());
				sd.preStageID = int.Parse(row["preStageID"].ToString());
				m_Stages[sd.StageID] = sd;
				// isBig must be a JSON true or false. Casting a missing or non-boolean value
				// throws.
				m_BigStages[sd.StageID] = (bool)row["isBig"];
			}
		}

		StageData data = null;
		if (!m_Stages.TryGetValue(stageID, out data))
		{
			isBig = false;
			return null;
		}
		// Each id is added to both dictionaries in the same loop pass, so after a full load this
		// indexer finds it.
		isBig = m_BigStages[stageID];
		return data;
	}
}
