/*
 * Emits num particles scattered in a sphere around the object, pulls them toward its centre while
 * speed decays to zero over stayTime seconds, then drops them under gravity onto a floor biasY
 * below the start height, where they bounce and fade out over fallTime.
 */
using UnityEngine;

public class ParticleEmitStay : MonoBehaviour {

	public float maxRadius = 5;
	public int num = 100;
	public float speed = 1;
	public float stayTime = 2;
	public Vector3 gravity = new Vector3(0,-9.8f,0);
	public float fallTime = 2;
	public float biasY = -3;
	public Vector2 randomXZ = new Vector2(1,1);
	
	Particle[] particles;
	int i;
	Transform myTransform;
	Vector3[] fallSpeeds;
	float Y;
	bool[] onces;
	
	void Awake() {
		myTransform = transform;
		// The floor height is fixed from the position at Awake, so later movement of the object
		// doesn't move it.
		Y = myTransform.position.y + biasY;
	}
	
	// Use this for initialization
	void Start () {
		particleEmitter.emit = false;
		particleEmitter.minEnergy = 1;
		particleEmitter.maxEnergy = 1;
		particleEmitter.useWorldSpace = true;
		particleEmitter.Emit(num);
		particles = particleEmitter.particles;
		for(i=0;i<particles.Length;i++){
			particles[i].position = myTransform.position + Random.insideUnitSphere*maxRadius;
		}
		particleEmitter.particles = particles;
		fallSpeeds = new Vector3[num];
		// onces: 解决反弹时多x缩小
		onces = new bool[num];
		for(i=0;i<num;i++) {
			onces[i] = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(speed > 0){
			for(i=0;i<particles.Length;i++){
				// Particles within about 0.45 units (squared distance 0.2) of the centre are left
				// in place.
				if((myTransform.position - particles[i].position).sqrMagnitude > 0.2f) {
					particles[i].position += (myTransform.position - particles[i].position).normalized * Time.deltaTime * speed;
				}
			}
			particleEmitter.particles = particles;
			// With speed 1 and stayTime 2, speed reaches zero after 2 s, so the pull weakens
			// linearly.
			speed -= Time.deltaTime / stayTime;
		} else {
			speed = 0;
			for(i=0;i<particles.Length;i++){
				fallSpeeds[i] += gravity * Time.deltaTime;
				if(particles[i].position.y < Y) {
					particles[i].position = new Vector3(particles[i].position.x, Y, particles[i].position.z);
					if(onces[i]) {
						//x然后缩小
						fallSpeeds[i] = new Vector3((Random.value-0.5f)*randomXZ.x, -fallSpeeds[i].y*0.5f, (Random.value-0.5f)*randomXZ.y);
						onces[i] = false;
					} else {
						fallSpeeds[i] = new Vector3(fallSpeeds[i].x, -fallSpeeds[i].y*0.35f, fallSpeeds[i].z);
					}
				}
				particles[i].position += Time.deltaTime * fallSpeeds[i];
				particles[i].energy -= Time.deltaTime / fallTime;
				Color c = particles[i].color;
				particles[i].color = new Color(c.r, c.g, c.b, c.a - Time.deltaTime / fallTime);
			}
			particleEmitter.particles = particles;
		}
	}
}
