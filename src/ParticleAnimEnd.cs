/*
 * Plays the object's clip clamped at its last frame, spawns nextParticle once as a sibling when
 * the clip is within 0.02 s of its end, shrinks this emitter's particle size, fires the optional
 * callback, and destroys the object half a second after the clip completes.
 */
using UnityEngine;

public class ParticleAnimEnd : MonoBehaviour {
	public delegate void NextParticalCallback();
	
	string animName;
	public float time;
	public Object nextParticle;
	GameObject nextClone;
	public NextParticalCallback nextParticalCallback = null;
	
	// Use this for initialization
	void Start () {
		animation.clip.wrapMode = WrapMode.ClampForever;
		animName = animation.clip.name;
		animation.Play();
	}
	
	// Update is called once per frame
	void Update () {
		time = animation[animName].normalizedTime;
		if(animation[animName].time >= animation[animName].length - 0.02f && nextParticle != null && nextClone == null) {
			nextClone = (GameObject)Instantiate(nextParticle, transform.position, Quaternion.identity);
			//生成的下一个粒子与本粒子On同一个Parent
			nextClone.transform.parent = transform.parent;
			particleEmitter.minSize = 10;
			particleEmitter.maxSize = 15;
			if(nextParticalCallback != null) {
				nextParticalCallback();
			}
		}
		if(animation[animName].normalizedTime >= 1f) {
			Destroy(gameObject, 0.5f);
		}
	}
}
