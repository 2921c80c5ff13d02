using UnityEngine;

// Energy purchases made so far.
public class EnergyInfo {

	public int count;
}
