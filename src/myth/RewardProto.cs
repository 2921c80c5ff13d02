/*
 * Plain reward data. The item list starts empty, not null.
 */
using System.Collections.Generic;

namespace myth
{
	// A sweep round's reward.
	public class RewardProto
	{
		public int energy;
		public int experience;
		public int gold;
		public int silver;
		public List<RewardItemProto> items = new List<RewardItemProto>();
	}
}
