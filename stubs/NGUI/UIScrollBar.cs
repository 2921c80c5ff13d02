// Stand-in for NGUI's UIScrollBar (no NGUI here): keeps its scroll value (0 top .. 1 bottom); nothing is drawn.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;
}
