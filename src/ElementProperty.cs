using UnityEngine;

// A popup element's properties.
public class ElementProperty {

	public enum ElePos
	{
		EP_Top,
		EP_Middle,
		EP_Bottom
	};
}
