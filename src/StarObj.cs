using UnityEngine;

public class StarObj : MonoBehaviour {
	private bool m_alive = true;

	void OnTriggerEnter(Collider collisionInfo){
		// Both Player and BodyBox can touch the star in one frame, so the flag stops double
		// counting.
		if(m_alive){ //to not get more than 1 point from 1 object
			if(collisionInfo.gameObject.name == "Player" ||
			   collisionInfo.gameObject.name == "BodyBox"){
				Player.m_stars ++;
				gameObject.renderer.enabled = false;
				enabled = false;
				m_alive = false;
			}
		}
	}
}
