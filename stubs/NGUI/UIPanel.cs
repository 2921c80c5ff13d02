// Stand-in for NGUI's UIPanel (no NGUI here): keeps its clip rectangle (x, y centre; z, w size); nothing is clipped.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}
