/*
 * Replays the object's default clip once at random intervals from a random start point, and on
 * each replay switches the camera to deferred lighting with hard shadows; CloseShadow restores
 * forward rendering, no shadows and the light intensity saved in Start.
 */
using UnityEngine;

public class AnimRandomLoop : MonoBehaviour {
	public Camera mainCamera;
	public Light dLight;
	private float dIntensity;
	
	Animation anim;
	public float t = 0f;
	public float interval = 3f;
	public float realIval = 3f;
	
	// Use this for initialization
	void Start () {
		if(mainCamera == null) {
			mainCamera = GameObject.Find("Main Camera").camera;
		}
		if(dLight != null) {
			dIntensity = dLight.intensity;
		}
		anim = animation;
		anim.Stop();
		anim.playAutomatically = false;
		anim[anim.clip.name].wrapMode = WrapMode.Once;
		realIval = interval + anim[anim.clip.name].length;
	}
	
	// Update is called once per frame
	void Update () {
		if(t < realIval){
			t += Time.deltaTime;
		} else {
			// Starting within the first two thirds leaves at least a third of the clip to play;
			// e.g. a 3 s clip starts somewhere in 0–2 s.
			anim[anim.clip.name].time = Random.Range(0f, anim[anim.clip.name].length * 2f/3f);
			realIval = Random.Range(interval, 1.5f*interval);
			t = 0f;
			anim.Play();
			OpenShadow();
		}
	}
	
	public void OpenShadow() {
		mainCamera.renderingPath = RenderingPath.DeferredLighting;
		light.shadows = LightShadows.Hard;
		if(dLight != null) {
			dLight.intensity = 0.6f;
		}
	}
	
	public void CloseShadow() {
		mainCamera.renderingPath = RenderingPath.Forward;
		light.shadows = LightShadows.None;
		if(dLight != null) {
			dLight.intensity = dIntensity;
		}
	}
	
	public void DoNothing() {
	}
}
