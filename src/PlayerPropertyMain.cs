/*
 * Plain holder of the main player's values, filled field by field. It also keeps the reconnect
 * address, session id and expiry, which SetReconnectInfo sets together.
 */
using UnityEngine;

// The main player's values as the server sends them.
public class PlayerPropertyMain {

	public long m_id;
	public string m_name = string.Empty;
	public int m_level;
	public int m_gold1;
	public int m_gold2;
	public int m_energy;
	public EnergyInfo m_EnergyInfo = new EnergyInfo();
	public VipInfo m_VipInfo = new VipInfo();
	public StageInfo m_StageInfo = new StageInfo();
	public int m_CardCount;
	public int m_CardBagSize;

	public string m_ReconnectIP = string.Empty;
	public int m_ReconnectPort;
	public string m_SessionID = string.Empty;
	public long m_ExpireTime;

	public bool HasCardBagFull()
	{
		// The bag also counts as full when the count exceeds the size. With both at zero, as
		// before any data arrives, it reads full.
		return m_CardCount >= m_CardBagSize;
	}

	public void SetReconnectInfo(string ip, int port, string sessionID, long expireTime)
	{
		m_ReconnectIP = ip;
		m_ReconnectPort = port;
		m_SessionID = sessionID;
		m_ExpireTime = expireTime;
	}
}
