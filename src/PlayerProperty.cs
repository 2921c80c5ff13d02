using UnityEngine;

// An actor's properties.
public class PlayerProperty {

	public PlayerPropertyMain m_mainPro = new PlayerPropertyMain();
}
