/*
 * Reads the item table into a dictionary keyed by item id on the first lookup, taking each row's
 * icon and item type, then answers every lookup from it. An unknown id gives null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Item rows from the Resources table "Item".
public class ItemManager {

	private Dictionary<int, ItemData> m_Items;

	public ItemData GetItemData(int itemID)
	{
		if (m_Items == null)
		{
			// The dictionary is assigned before parsing, so a failed load is not retried on later
			// calls.
			m_Items = new Dictionary<int, ItemData>();

			TextAsset asset = Resources.Load("Item", typeof(TextAsset)) as TextAsset;
			ArrayList rows = (ArrayList)MiniJSON.JsonDecode(asset.text);
			foreach (Hashtable row in rows)
			{
				ItemData id = new ItemData();
				id.m_ItemIcon = row["ItemIcon"].ToString();
				id.m_typeData.m_itemType = int.Parse(row["itemType"].ToString());
				// A repeated ItemID keeps the last row. A missing key or a value that is not a
				// number throws here.
				m_Items[int.Parse(row["ItemID"].ToString())] = id;
			}
		}

		ItemData data = null;
		m_Items.TryGetValue(itemID, out data);
		return data;
	}
}
