/*
 * Emits a burst of emitNum particles at start, then, once delay seconds have passed, checks every
 * frame and destroys the object as soon as no particle has energy left.
 */
using UnityEngine;

public class DestroyDelay : MonoBehaviour {

	public int emitNum = 50;
	public float delay = 1.5f;
	
	ParticleEmitter emitter;
	float t = 0f;
	Particle[] particles;
	
	// Use this for initialization
	void Start () {
		emitter = particleEmitter;
		emitter.emit = false;
		emitter.Emit(emitNum);
	}
	
	// Update is called once per frame
	void Update () {
		if(t < delay){
			t += Time.deltaTime;
		} else {
			emitter.emit = false;
			particles = emitter.particles;
			bool all0 = true;
			for(int i=0;i<particles.Length;i++){
				if(particles[i].energy > 0){
					all0 = false;
					break;
				}
			}
			if(all0) {
				Destroy(gameObject);
			}
		}
	}
}
