using UnityEngine;

// A player or battle actor; it starts skills through the skill's runner.
public class Actor : MonoBehaviour {

	public PlayerProperty m_property;

	public void StartSkill(int id, SkillDataBase skill, Actor target, BattleArgs arg)
	{
		SkillRunner runner = skill.CreateRunner(gameObject);
		runner.Init(id, skill, this, target, false);
	}

	public void StartSkill(int id, SkillDataBase skill, bool bBottom)
	{
		SkillRunner runner = skill.CreateRunner(gameObject);
		runner.Init(id, skill, this, null, bBottom);
	}
}
