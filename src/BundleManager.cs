using UnityEngine;

// Loads game resources by category and name.
public class BundleManager {

	public Object LoadResource(string category, string name)
	{
		return Resources.Load(category + "/" + name);
	}
}
