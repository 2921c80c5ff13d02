using UnityEngine;

// An energy purchase rule: free buys for a VIP level, or the gold price of one buy.
public class AddValueData {

	public int m_BuyTimes;
	public int m_BuyPrice;
}
