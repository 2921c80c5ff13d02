// Stand-in for NGUI's UISprite (no NGUI here): keeps its atlas and sprite name; nothing is drawn.
public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}
