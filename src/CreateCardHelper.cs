using UnityEngine;

// Makes equipment icons: a blank UISprite named after the icon (no art here).
public class CreateCardHelper {

	public GameObject CreateEquipIcon(string icon, object owner, int a, int b)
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
