/*
 * Instantiates particle prefabs for an actor, places them either as given or relative to this
 * object, and tracks each in a set with a countdown. Update counts each timer down and destroys
 * the instance when it expires, dropping the entry on a later frame once the object reads as
 * destroyed. A level load zeroes every tracked timer and stops emission on legacy emitters, and
 * destroying this component destroys every instance still alive.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectSystem : MonoBehaviour {

	/// <summary>
	/// Bookkeeping for one spawned effect: the instance, its components and the seconds left before
	/// Update destroys it.
	/// </summary>
	public class ParticleEffect
	{
		public ParticleData m_data;
		public ParticleSystem m_particleSystem;
		public ParticleSystemRenderer m_renderer;
		public GameObject m_particleObject;
		public float m_timer=0;
	}
	
	public class ModelEffect
	{
		public ModelData m_data;
		public GameObject m_modelObject;
		public float m_timer;
	}

	Actor m_actor;
	
	readonly string[] StandardSocketNames = new string[]
	{
		"Fx-Feet",
		"Fx-Mid",
		"Fx-Top",
		"Fx-Weapon",
		"Fx-LHand",
		"Fx-RHand",
	};
	
	/// <summary>
	/// Entries stay here until Update sees their object destroyed, so an expired effect is removed
	/// one frame after its timer runs out.
	/// </summary>
	HashSet<ParticleEffect> m_particles = new HashSet<ParticleEffect>();

	void OnLevelWasLoaded(int level) {
		ClearAllParticle();
	}
	public void ClearParticles(){
		ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
		for(int i=0;i<particles.Length;i++){
			if (particles[i].particleEmitter) {
				particles[i].particleEmitter.emit = false;
			}
		}
	}
	public void ClearAllParticle()
	{
		foreach (ParticleEffect particle in m_particles) {
			// Zeroing the timer means the next Update's subtraction takes it below zero and
			// destroys the instance.
			particle.m_timer = 0;
			if (particle.m_particleSystem) {
				// A system with no legacy emitter has nothing to clear; its object goes next frame.
				if (particle.m_particleSystem.particleEmitter) {
					particle.m_particleSystem.particleEmitter.ClearParticles ();
					particle.m_particleSystem.particleEmitter.emit = false;
				}
				ParticleSystem[] particles = particle.m_particleObject.GetComponentsInChildren<ParticleSystem> ();
				foreach (ParticleSystem p in particles) {
					if (p.particleEmitter) {
						p.particleEmitter.emit = false;
					}
				}
			}
		}
	}
	public ParticleEffect PlayParticleEffect_Test(GameObject particle, Vector3 pos, Quaternion rot, bool bFixed)
	{
		if(particle == null) {
			return null;
		}

		ParticleEffect effect = new ParticleEffect ();
		effect.m_particleObject = GameObject.Instantiate (particle) as GameObject;
		// Components are taken from the instance, and the timer is a fixed 2 s.
		effect.m_particleSystem = effect.m_particleObject.GetComponent<ParticleSystem> ();
		effect.m_renderer = effect.m_particleObject.GetComponent<ParticleSystemRenderer> ();
		effect.m_timer = 2f;

		if (bFixed) {
			// Fixed effects become children of the Sprite child, so pos and rot act as local
			// offsets.
			effect.m_particleObject.transform.parent = transform.FindChild("Sprite").transform;
			effect.m_particleObject.transform.localPosition = pos;
			effect.m_particleObject.transform.localRotation = rot;
		} else {
			effect.m_particleObject.transform.position = pos;
			effect.m_particleObject.transform.localRotation = rot;
		}
		m_particles.Add(effect);
		return effect;
	}
	
	public ParticleEffect PlayParticleEffect(ParticleData pd, Vector3 pos, Quaternion rot, bool bFixed)
	{
		if(pd.particle == null) {
			return null;
		}

		ParticleEffect effect = new ParticleEffect ();
		effect.m_data = pd;
		effect.m_particleObject = GameObject.Instantiate (pd.particle) as GameObject;
		effect.m_particleSystem = effect.m_particleObject.GetComponent<ParticleSystem> ();
		effect.m_renderer = effect.m_particleObject.GetComponent<ParticleSystemRenderer> ();
		// A non-positive duration falls back to 3 s; e.g. duration 0 gives a 3 s lifetime,
		// duration 1.5 gives 1.5 s.
		effect.m_timer = pd.duration <= 0 ? 3 : pd.duration;

		if (!bFixed) {
			// Attached data uses pos and rot as given, while unattached data offsets them by this
			// object's position and rotation.
			if (effect.m_data.attach) {
				effect.m_particleObject.transform.position = pos;
				effect.m_particleObject.transform.rotation = rot;
			} else {
				effect.m_particleObject.transform.position = pos + transform.position;
				effect.m_particleObject.transform.rotation = rot * transform.rotation;
			}
		} else {
			effect.m_particleObject.transform.position = pos;
			effect.m_particleObject.transform.rotation = rot;
		}

		m_particles.Add(effect);
		return effect;
	}

	// Use this for initialization
	void Awake () {
		m_actor = GetComponent<Actor> ();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Removals are collected first because a HashSet can't be changed while it is enumerated.
		List<ParticleEffect> destroyList = new List<ParticleEffect> ();
		foreach (ParticleEffect effect in m_particles) {
			//if TimerMode ticks away, we can destroy
			if (effect.m_particleObject == null) {
				destroyList.Add(effect);
			} else {
				effect.m_timer -= Time.deltaTime;
				if(effect.m_timer < 0) {
					// Destroy takes effect at end of frame; the entry is dropped on a later frame
					// when the reference compares equal to null.
					Destroy (effect.m_particleObject);
				}
			}
		}

		foreach (ParticleEffect e in destroyList) {
			m_particles.Remove (e);
		}
	}
	
	public void OnDestroy() {
		//销毁所有子粒子系统
		foreach (ParticleEffect effect in m_particles) {
			if(effect.m_particleObject != null) {
				Destroy(effect.m_particleObject);
			}
		}
	}
}
