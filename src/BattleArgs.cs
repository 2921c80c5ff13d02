using UnityEngine;

// What the battle hands a skill.
public class BattleArgs {

}
