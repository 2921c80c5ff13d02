using UnityEngine;

// An item's type: 1 shows an item icon, 2 and 4 an equipment icon.
public class ItemTypeData {

	public int m_itemType;
}
