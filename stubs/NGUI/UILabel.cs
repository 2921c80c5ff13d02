// Stand-in for NGUI's UILabel (no NGUI here): keeps its text, font and effect; nothing is drawn.
public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	public string text;
	public UIFont font;
	public Effect effectStyle;
}
