#pragma warning disable 168

using UnityEngine;
using GameSetting;


public class ParticleSetting : MonoBehaviour {

	/// <summary>
	/// Only stores a socket name.
	/// </summary>
	public string socketName = null;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

}
