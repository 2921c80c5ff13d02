using System;
using myth;

// One card whose draw rate an event raises.
public class CardDrawAddCardItemInfo
{
	public int cardID;
	public int addRate;

	public void SetItemInfo(CardDrawAddCardItemProto info)
	{
		this.cardID = info.cardID;
		this.addRate = info.addRate;
	}
}
