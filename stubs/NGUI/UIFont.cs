// Stand-in for NGUI's UIFont (no NGUI here): a font a UILabel can be given; it holds no glyphs.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
