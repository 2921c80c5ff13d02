/*
 * Creates the main player on first request as a new "MainPlayer" game object carrying an Actor and
 * a fresh PlayerProperty, then keeps returning it.
 */
using UnityEngine;

// Holds the one main player.
public class PlayerManager {

	private Actor m_MainPlayer;

	public Actor GetMainPlayer()
	{
		// Unity's == also reports a destroyed Actor as null, so a destroyed player is replaced by
		// a new one with fresh properties.
		if (m_MainPlayer == null)
		{
			m_MainPlayer = new GameObject("MainPlayer").AddComponent<Actor>();
			m_MainPlayer.m_property = new PlayerProperty();
		}
		return m_MainPlayer;
	}
}
