/*
 * Emits one particle with the particle animator removed, at Start or whenever EmitOnce is called.
 */
using UnityEngine;

public class ParticleEmitOnce : MonoBehaviour {
	
	public float biasY;
	
	// Use this for initialization
	void Start () {
		EmitOnce();
	}
	
	public void EmitOnce() {
		Destroy(GetComponent<ParticleAnimator>());
		particleEmitter.emit = false;
		particleEmitter.useWorldSpace = false;
		particleEmitter.Emit(1);
		Particle[] particles = particleEmitter.particles;
		for(int i=0;i<particles.Length;i++) {
			particles[i].position = transform.position + new Vector3(0, biasY, 0);
		}
		particleEmitter.particles = particles;
		// The particle was placed at the old world position plus biasY in local space; moving the
		// object to the origin with no rotation makes those coordinates read as world ones.
		transform.position = Vector3.zero;
		transform.eulerAngles = Vector3.zero;
	}
}
