/*
 * Emits a fixed number of particles once and lays them evenly on a circle in the XY plane around
 * the object, shifted by bias, then destroys the object after delay.
 */
using UnityEngine;

public class CircleParticle : MonoBehaviour {
	public int emitNum = 50;
	public float radius = 50;
	public float size = 50;
	public float delay = 1.5f;
	public Vector2 bias;
	
	ParticleEmitter emitter;
	Transform myTransform;
	Particle[] particles;
	float angleInterval;
	
	void Awake() {
		myTransform = transform;
		// With emitNum 50, neighbouring particles sit 2π/50 ≈ 0.126 rad apart.
		angleInterval = Mathf.PI * 2 / emitNum;
	}
	
	// Use this for initialization
	void Start () {
		emitter = particleEmitter;
		emitter.emit = false;
		emitter.Emit(emitNum);
		particles = emitter.particles;
		for(int i=0;i<emitNum;i++){
			particles[i].position = myTransform.position + radius*new Vector3(Mathf.Cos(i*angleInterval), Mathf.Sin(i*angleInterval), 0) + new Vector3(bias.x, bias.y, 0);
			particles[i].energy = Random.Range(0.5f, 1f);
			particles[i].size = size;
		}
		emitter.particles = particles;
		Destroy(gameObject, delay);
	}
}
