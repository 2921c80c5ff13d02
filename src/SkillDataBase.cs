/*
 * Serializable data that describes a skill: the action, sounds, particle, model and soul effects
 * and hit info, edited on a component. SkillDataBase creates the runner component for a skill and
 * hands itself to the caster's StartSkill; the linear projectile subclass swaps in its own runner
 * type and adds velocity settings.
 */
using UnityEngine;
using GameSetting;

[System.Serializable]
public class SoulParticleData
{
	public GameObject particle;
	public Transform emitTrans;
	public Transform target;
	public bool start = true;
}

[System.Serializable]
public class ParticleData
{
	public GameObject particle;
	public float time;
	/// <summary>
	/// Seconds EffectSystem.PlayParticleEffect keeps the spawned instance; zero or less means 3 s.
	/// </summary>
	public float duration;
	/// <summary>
	/// Read by EffectSystem.PlayParticleEffect to choose whether pos and rot are applied as given
	/// or offset by the spawning object's transform.
	/// </summary>
	public bool attach;
	public Vector3 bias;
    public MassSkillType skillType;
}

[System.Serializable]
public class ModelData
{
	public GameObject model;
	public float time;
	public float duration;
	public bool attach;
	public string socketName = string.Empty;
	public bool tremble;//颤抖
	public float scope;//击中范围
	public float interval;//击中间隔
	public float lastTime;//最后一次击中时间
}

[System.Serializable]
public class ActionData
{
	public int randNum;
	public string actionName = string.Empty;
}

[System.Serializable]
public class HitInfo
{
	public int[] m_hitEffects;
}

[AddComponentMenu("M/SkillDatabase/SkillDataBase")]
public class SkillDataBase : MonoBehaviour {
	public ActionData m_Action;
	public AudioClip start_Clip;
	public AudioClip end_Clip;
	public ParticleData[] m_ActionParticle = new ParticleData[0];
	public ParticleData[] m_HitParticle = new ParticleData[0];
	public ModelData[] m_ModelEffect = new ModelData[0];	

	public SoulParticleData[] m_SoulEffect = new SoulParticleData[0];

	public HitInfo[] m_hitInfo = new HitInfo[0];
	
	/// <summary>
	/// The base adds a plain SkillRunner to obj; the projectile subclass overrides this with its
	/// own runner.
	/// </summary>
	public virtual SkillRunner CreateRunner(GameObject obj)
	{
		return obj.AddComponent<SkillRunner>();
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void StartSkill(int id, Actor caster, Actor target, BattleArgs arg)
	{
		caster.StartSkill(id, this, target, arg);
	}

	public void StartSkill(int id, Actor caster, bool bBottom)
	{
		caster.StartSkill(id, this, bBottom);
	}
}

[AddComponentMenu("M/SkillDatabase/LinearProjectile")]
public class SkillDataBase_LinearProjectile : SkillDataBase
{
	public ParticleData[] m_projectileParticle;
	public ParticleData m_projectileHit;
	public AudioClip m_ProjectileClip;
	public AudioClip m_ProjectileHitClip;
	public float m_initVelocity = 0;
	public float m_acceleration = 0;
	public float m_maxVelocity = 0;
	
	public override SkillRunner CreateRunner(GameObject obj){
		return obj.AddComponent<SkillRunner_LinearProjectile>();
	}
	
	/// <summary>
	/// Adds one frame of acceleration and caps at m_maxVelocity; e.g. 10 with acceleration 20 over
	/// a 0.05 s frame gives 11, or 10.5 if that is the maximum.
	/// </summary>
	public float CalcVelocity(float currentVel)
	{
		currentVel += m_acceleration * Time.deltaTime;
		if (currentVel > m_maxVelocity)
			currentVel = m_maxVelocity;
		return currentVel;
	}
}
