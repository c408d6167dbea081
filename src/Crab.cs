/*
 * Once punished, the crab sticks to the object named PlayerWater for HazardingTime seconds and
 * sets its HazardBoost each frame, then sinks one unit per second.
 */
using UnityEngine;

public class Crab : Hazard {
	
	public float HazardingTime = 5f;
	
	private bool m_hazarding;
	
	protected override void Punished() {
		m_hazarding = true;
	}
	
	protected override void InternalUpdate() {		
		if(m_hazarding) {
			// The public field itself is the countdown, so it is never restored.
			HazardingTime -= Time.deltaTime;
			
			if(HazardingTime >= 0f) {
				GameObject goPlayer = GameObject.Find("PlayerWater");
				
				if(null != goPlayer) {
					goPlayer.GetComponent<PlayerWater>().HazardBoost = HazardBoostAtHit;
					transform.position = new Vector3(goPlayer.transform.position.x, goPlayer.transform.position.y, goPlayer.transform.position.z);
				}
				
			}
			else {	
				transform.position = new Vector3(transform.position.x, transform.position.y - Time.deltaTime, transform.position.z);		
			}
		}
	}
	
}
