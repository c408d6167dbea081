/*
 * Once m_bananized is set, the seagull falls ten units per second, and its Bananized override does
 * nothing.
 */
using UnityEngine;

public class Seagull : Hazard {
	
	protected override void InternalUpdate() {
		if(m_bananized) {
			transform.position = new Vector3(transform.position.x, transform.position.y - Time.deltaTime * 10f, transform.position.z);
		}
	}
	
	protected override void Bananized() {
	}
}
