using UnityEngine;

// Base of the closable screens.
public abstract class CommonUI : MonoBehaviour {

	public abstract void OnClose();
}
