/*
 * A hazard whose empty Punish override replaces the inherited behaviour.
 */
using UnityEngine;

public class RedBull : Hazard {
	
	protected override void Punish() {
	}
}
