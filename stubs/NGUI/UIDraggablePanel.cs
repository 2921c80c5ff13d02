// Stand-in for NGUI's UIDraggablePanel (no NGUI here): keeps the drag momentum the scripts reset; nothing is dragged.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 Momentum;
}
