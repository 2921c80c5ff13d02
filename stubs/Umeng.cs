// Stand-in for the Umeng analytics SDK (not here): a purchase event is only logged.
using System.Globalization;

namespace Umeng
{
	public class GA
	{
		public static void Buy(string item, int amount, double price)
		{
			UnityEngine.Debug.Log("Umeng.GA.Buy " + item + " " + amount + " " + price.ToString(CultureInfo.InvariantCulture));
		}
	}
}
