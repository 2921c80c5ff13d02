// Stand-in for NGUI's UIAtlas (no NGUI here): the list of sprite names an atlas holds, without the image.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
	}

	public List<Sprite> spriteList = new List<Sprite>();
}
