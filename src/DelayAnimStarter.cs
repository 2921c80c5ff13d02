using UnityEngine;

public class DelayAnimStarter : MonoBehaviour {
	public float minAnimSpeed = 0.5f;
	public float maxAnimSpeed = 2f;
	
	private AnimationState boneAnimState;
	private Animation childAnim;
	
	void Awake() {
		// Reparenting below keeps childCount, but the moved child's later siblings shift down one
		// place, so the index steps back after each move; the wrappers (no Animation) are skipped.
		for(int i=0;i<transform.childCount;i++){
			childAnim = transform.GetChild(i).gameObject.GetComponent<Animation>();
			if(childAnim != null) {
				// 새로운 빈 GameObject 생성
				GameObject cb = new GameObject(transform.GetChild(i).name + "_Parent");
				// Hierachyy 변경
				cb.transform.parent = transform;
				cb.transform.position = transform.GetChild(i).position;
				// The animated child is moved under its new wrapper, so GetChild(0) on the wrapper
				// finds it.
				transform.GetChild(i).parent = cb.transform;
				i--;
				// DelayAnim 붙이기
				childAnim.playAutomatically = false;
				childAnim.Stop();
				boneAnimState = childAnim[childAnim.clip.name];
				DelayAnim da = cb.transform.GetChild(0).gameObject.AddComponent<DelayAnim>();
				// A random start offset and speed for each child keeps the children from animating
				// in step.
				da.animStartTime = Random.Range(0f, boneAnimState.length);
				da.animSpeed = Random.Range(minAnimSpeed, maxAnimSpeed);
			}
		}
	}
}
