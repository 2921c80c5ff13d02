// Stand-in for NGUI's UIImageButton (no NGUI here): marks an image button; clicks reach the scripts through SendMessage.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
}
