// Stand-in for NGUI's NGUITools (no NGUI here): makes a child GameObject holding a new widget.
using UnityEngine;

public static class NGUITools
{
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		UISprite sprite = AddWidget<UISprite>(go, "Sprite");
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		return AddWidget<T>(go, typeof(T).Name);
	}

	static T AddWidget<T>(GameObject go, string name) where T : UIWidget
	{
		GameObject child = new GameObject(name);
		child.transform.parent = go.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localScale = new Vector3(1, 1, 1);
		return child.AddComponent<T>();
	}
}
