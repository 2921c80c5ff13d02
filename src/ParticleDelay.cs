using UnityEngine;

public class ParticleDelay : MonoBehaviour {

	public float delayTime = 0;
	
	float t = 0;
	// Use this for initialization
	void Awake () {
		// Emission stays off until the delay has passed.
		if(delayTime > 0 && particleEmitter){
			particleEmitter.emit = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Once the delay is over, Destroy is called again every frame until the object goes.
		if(delayTime >= 0){
			if(t < delayTime){
				t += Time.deltaTime;
			} else {
				if(particleEmitter){
					particleEmitter.emit = true;
					// Lives long enough for the last particles to reach their maximum energy.
					Destroy(gameObject, particleEmitter.maxEnergy);
				} else {
					Destroy(gameObject);
				}
			}
		}
	}
}
