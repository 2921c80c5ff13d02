using UnityEngine;

// Plays this object's animation from animStartTime at animSpeed.
public class DelayAnim : MonoBehaviour {

	public float animStartTime;
	public float animSpeed = 1;

	void Start()
	{
		Animation anim = animation;
		AnimationState state = anim[anim.clip.name];
		anim.Play();
		state.time = animStartTime;
		state.speed = animSpeed;
	}
}
