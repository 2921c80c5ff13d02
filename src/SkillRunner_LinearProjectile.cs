using UnityEngine;
using System.Collections.Generic;

// After the action particles, flies the skill's projectiles from the caster to the target, plays
// the projectile hit there, then the hit particles (timed from the arrival).
// If the target is destroyed first, the projectiles go at once and nothing more is played.
public class SkillRunner_LinearProjectile : SkillRunner {

	private List<GameObject> m_Projectiles;
	private float m_Velocity = 0;
	private bool m_bArrived = false;
	private float m_ArriveTimer = 0;

	protected override bool UpdateSkill()
	{
		SkillDataBase_LinearProjectile skill = m_Skill as SkillDataBase_LinearProjectile;
		if (skill == null)
		{
			return base.UpdateSkill();
		}

		if (!PlayDue(m_Skill.m_ActionParticle, m_ActionPlayed, m_Caster, m_Timer))
		{
			return false;
		}

		if (!m_bArrived)
		{
			if (!Fly(skill))
			{
				return false;
			}
			m_bArrived = true;
			PlayOn(HitActor(), skill.m_projectileHit);
		}
		else
		{
			m_ArriveTimer += Time.deltaTime;
		}

		return PlayDue(m_Skill.m_HitParticle, m_HitPlayed, HitActor(), m_ArriveTimer);
	}

	/// <summary>
	/// Returns true when every projectile has reached the target.
	/// </summary>
	private bool Fly(SkillDataBase_LinearProjectile skill)
	{
		if (m_Projectiles == null)
		{
			m_Projectiles = new List<GameObject>();
			if (skill.m_projectileParticle != null)
			{
				for (int i = 0; i < skill.m_projectileParticle.Length; i++)
				{
					EffectSystem.ParticleEffect effect = PlayOn(m_Caster, skill.m_projectileParticle[i]);
					if (effect != null && effect.m_particleObject != null)
					{
						m_Projectiles.Add(effect.m_particleObject);
					}
				}
			}
			m_Velocity = skill.m_initVelocity;
		}

		if (m_Target == null)
		{
			if (m_bTargetGiven)
			{
				DestroyProjectiles();
			}
			return true;
		}

		m_Velocity = skill.CalcVelocity(m_Velocity);
		float step = m_Velocity * Time.deltaTime;
		Vector3 dest = m_Target.transform.position;

		bool allArrived = true;
		for (int i = 0; i < m_Projectiles.Count; i++)
		{
			GameObject go = m_Projectiles[i];
			if (go == null)
			{
				continue;
			}

			Vector3 toTarget = dest - go.transform.position;
			if (toTarget.sqrMagnitude <= step * step)
			{
				go.transform.position = dest;
			}
			else
			{
				go.transform.position = go.transform.position + toTarget.normalized * step;
				allArrived = false;
			}
		}

		if (allArrived)
		{
			DestroyProjectiles();
		}
		return allArrived;
	}

	private void DestroyProjectiles()
	{
		for (int i = 0; i < m_Projectiles.Count; i++)
		{
			if (m_Projectiles[i] != null)
			{
				Destroy(m_Projectiles[i]);
			}
		}
	}
}
