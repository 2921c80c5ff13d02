/*
 * Keeps running tallies in public fields for other code to read: how many energy buys there were
 * and their summed cost, each battle stage id in call order, and how many times help was read.
 */
using UnityEngine;
using System.Collections.Generic;

// Counts what the player does, for analysis.
public class DataAnalysisManager {

	public int m_BuyEnergyTimes = 0;
	public int m_BuyEnergyCostTotal = 0;
	public List<int> m_BattleIDs = new List<int>();
	public int m_ReadHelpTimes = 0;

	public void CollectBuyEnergyCost(int cost)
	{
		m_BuyEnergyTimes++;
		m_BuyEnergyCostTotal += cost;
	}

	public void CollectBattleID(int battleStageID)
	{
		m_BattleIDs.Add(battleStageID);
	}

	public void CollectReadHelpTimes()
	{
		m_ReadHelpTimes++;
	}
}
