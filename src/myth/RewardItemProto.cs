namespace myth
{
	// One reward: type 2 gold, 3 silver, otherwise the card or item with that id.
	public class RewardItemProto
	{
		public int type;
		public int num;
		public int id;
	}
}
