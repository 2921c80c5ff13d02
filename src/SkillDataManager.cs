/*
 * Caches skill data by id: a lookup loads the skill's prefab from the bundle manager on first
 * request and keeps its SkillDataBase component for later calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillDataManager : MonoBehaviour {

	public Dictionary<int, SkillDataBase> m_SkillDict;
	// Use this for initialization
	void Start () {
		m_SkillDict = new Dictionary<int, SkillDataBase> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public SkillDataBase GetSkillData(int skillID)
	{
		SkillDataBase db = null;
		if (!m_SkillDict.TryGetValue (skillID, out db)) {
			var go = Globals.Instance.BundleManager.LoadResource("Skill", skillID.ToString()) as GameObject;
			if (go == null) {
				Utility.DebugLogError ("Skill resource[" + skillID + "] not exist.", this);
				return null;
			}
			db = go.GetComponent<SkillDataBase> ();

            // A prefab without a SkillDataBase isn't cached, so it is loaded again on the next
            // request.
            if (db)
            {
				m_SkillDict.Add (skillID, db);
			}
		}

		return db;
	}
}
