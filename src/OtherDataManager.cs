/*
 * Both lookups call Load, which fills two dictionaries on first use, and then read from one of
 * them. An unlisted key gives null. VIP rows fill only m_BuyTimes, keyed by vipLevel, and buy rows
 * fill only m_BuyPrice, keyed by times, so each AddValueData has just one of the two set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Energy purchase rules from the Resources table "EnergyCost": free buys per VIP level ("vip") and
// the gold price of each buy ("buy").
public class OtherDataManager {

	private Dictionary<int, AddValueData> m_VipBuys;
	private Dictionary<int, AddValueData> m_BuyPrices;

	public AddValueData GetEnergyCostData(int vipLevel)
	{
		Load();
		AddValueData data = null;
		m_VipBuys.TryGetValue(vipLevel, out data);
		return data;
	}

	public AddValueData GetEnergyCostDataByTimes(int times)
	{
		Load();
		AddValueData data = null;
		m_BuyPrices.TryGetValue(times, out data);
		return data;
	}

	private void Load()
	{
		// m_VipBuys alone marks the load as done, since both dictionaries are assigned together
		// below before any parsing.
		if (m_VipBuys != null)
		{
			return;
		}

		m_VipBuys = new Dictionary<int, AddValueData>();
		m_BuyPrices = new Dictionary<int, AddValueData>();

		TextAsset asset = Resources.Load("EnergyCost", typeof(TextAsset)) as TextAsset;
		Hashtable table = (Hashtable)MiniJSON.JsonDecode(asset.text);
		// Both "vip" and "buy" must be arrays of rows, and a missing one throws here. A repeated
		// key keeps the last row.
		foreach (Hashtable row in (ArrayList)table["vip"])
		{
			AddValueData data = new AddValueData();
			data.m_BuyTimes = int.Parse(row["buyTimes"].ToString());
			m_VipBuys[int.Parse(row["vipLevel"].ToString())] = data;
		}
		foreach (Hashtable row in (ArrayList)table["buy"])
		{
			AddValueData data = new AddValueData();
			data.m_BuyPrice = int.Parse(row["price"].ToString());
			// Example: a buy row {"times":2,"price":50} makes GetEnergyCostDataByTimes(2) return
			// data with m_BuyPrice 50 and m_BuyTimes unset.
			m_BuyPrices[int.Parse(row["times"].ToString())] = data;
		}
	}
}
