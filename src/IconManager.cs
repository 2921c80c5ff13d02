using UnityEngine;

// Makes icon objects; there is no art here, so an icon is a blank UISprite named after it.
public class IconManager {

	public GameObject GetHeadIcon(string icon, int starLevel = -1, int third = 0)
	{
		return CreateIcon(icon);
	}

	public GameObject GetItemIcon(string icon)
	{
		return CreateIcon(icon);
	}

	private GameObject CreateIcon(string icon)
	{
		if (string.IsNullOrEmpty(icon))
		{
			return null;
		}

		GameObject go = new GameObject(icon);
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.spriteName = icon;
		return go;
	}
}
