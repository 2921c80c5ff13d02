using UnityEngine;

// Makes equipment icons: a blank UISprite named after the icon (no art here), as IconManager makes them.
public class CreateCardHelper {

	public GameObject CreateEquipIcon(string icon, object owner, int a, int b)
	{
		return Globals.Instance.IconManager.GetItemIcon(icon);
	}
}
