using System.Collections.Generic;

namespace myth
{
	// An event that raises some cards' draw rates between two times.
	public class CardDrawAddCardProto
	{
		public List<CardDrawAddCardItemProto> cardItems = new List<CardDrawAddCardItemProto>();
		public long startTime;
		public long endTime;
	}
}
