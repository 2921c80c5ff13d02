using UnityEngine;

// The player's VIP level.
public class VipInfo {

	public int level;
}
