// Stand-in for NGUI's UIWidget (no NGUI here): the base of the widgets the scripts make and lay out.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;

	// There is no art and no screen here, so there are no pixels to snap to: this does nothing visible.
	public virtual void MakePixelPerfect()
	{
	}
}
