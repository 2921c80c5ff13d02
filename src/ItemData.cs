using UnityEngine;

// One item row.
public class ItemData {

	public string m_ItemIcon = string.Empty;
	public ItemTypeData m_typeData = new ItemTypeData();
}
