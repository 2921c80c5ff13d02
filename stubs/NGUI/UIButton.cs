// Stand-in for NGUI's UIButton (no NGUI here): marks a button; clicks reach the scripts through SendMessage.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
