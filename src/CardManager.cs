/*
 * Reads the card table into a dictionary keyed by card id on the first lookup, then answers every
 * lookup from that dictionary. An unknown id gives null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Card rows from the Resources table "Card".
public class CardManager {

	private Dictionary<int, CardData> m_Cards;

	public CardData GetCardData(int cardID)
	{
		if (m_Cards == null)
		{
			m_Cards = new Dictionary<int, CardData>();

			// m_Cards is assigned before parsing, so an exception here leaves a partly filled
			// dictionary that later calls use without reloading.
			TextAsset asset = Resources.Load("Card", typeof(TextAsset)) as TextAsset;
			ArrayList rows = (ArrayList)MiniJSON.JsonDecode(asset.text);
			foreach (Hashtable row in rows)
			{
				CardData cd = new CardData();
				cd.m_CardIcon = row["CardIcon"].ToString();
				cd.m_StarLevel = int.Parse(row["StarLevel"].ToString());
				// A repeated CardID keeps the last row. A missing key or a value that is not a
				// number throws during this first load.
				m_Cards[int.Parse(row["CardID"].ToString())] = cd;
			}
		}

		CardData data = null;
		m_Cards.TryGetValue(cardID, out data);
		return data;
	}
}
