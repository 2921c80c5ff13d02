using UnityEngine;

// Plays one cast of a skill: its action particles on the caster and its hit particles on the
// target, each when its time has passed, then removes itself.
public class SkillRunner : MonoBehaviour {

	protected int m_ID;
	protected SkillDataBase m_Skill;
	protected Actor m_Caster;
	protected Actor m_Target;
	protected bool m_bTargetGiven = false;
	protected Quaternion m_Rotation = Quaternion.identity;
	protected float m_Timer = 0;
	protected bool[] m_ActionPlayed;
	protected bool[] m_HitPlayed;

	public void Init(int id, SkillDataBase skill, Actor caster, Actor target, bool bBottom)
	{
		m_ID = id;
		m_Skill = skill;
		m_Caster = caster;
		m_Target = target;
		m_bTargetGiven = target != null;
		m_Rotation = bBottom ? Quaternion.Euler(0, 180, 0) : Quaternion.identity;
		m_Timer = 0;
		m_ActionPlayed = new bool[skill.m_ActionParticle.Length];
		m_HitPlayed = new bool[skill.m_HitParticle.Length];
	}

	void Update()
	{
		if (m_Skill == null)
		{
			return;
		}

		m_Timer += Time.deltaTime;
		if (UpdateSkill())
		{
			Destroy(this);
		}
	}

	/// <summary>
	/// Returns true once everything has been played.
	/// </summary>
	protected virtual bool UpdateSkill()
	{
		bool actionDone = PlayDue(m_Skill.m_ActionParticle, m_ActionPlayed, m_Caster, m_Timer);
		bool hitDone = PlayDue(m_Skill.m_HitParticle, m_HitPlayed, HitActor(), m_Timer);
		return actionDone && hitDone;
	}

	/// <summary>
	/// The target, or the caster when none was given; null once a given target is destroyed.
	/// </summary>
	protected Actor HitActor()
	{
		return m_bTargetGiven ? m_Target : m_Caster;
	}

	protected bool PlayDue(ParticleData[] particles, bool[] played, Actor actor, float timer)
	{
		bool allPlayed = true;
		for (int i = 0; i < particles.Length; i++)
		{
			if (played[i])
			{
				continue;
			}

			if (particles[i].time <= timer)
			{
				PlayOn(actor, particles[i]);
				played[i] = true;
			}
			else
			{
				allPlayed = false;
			}
		}
		return allPlayed;
	}

	protected EffectSystem.ParticleEffect PlayOn(Actor actor, ParticleData pd)
	{
		if (actor == null || pd == null)
		{
			return null;
		}

		EffectSystem es = actor.GetComponent<EffectSystem>();
		if (es == null)
		{
			return null;
		}
		Vector3 pos = pd.attach ? actor.transform.position + pd.bias : pd.bias;
		return es.PlayParticleEffect(pd, pos, m_Rotation, false);
	}
}
