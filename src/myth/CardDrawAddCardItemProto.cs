namespace myth
{
	// One card of a draw-rate event and how much its rate rises.
	public class CardDrawAddCardItemProto
	{
		public int cardID;
		public int addRate;
	}
}
