/*
 * Each physics step snaps this object onto the Player's position.
 */
using UnityEngine;

public class BodyBox : MonoBehaviour {
	
	void FixedUpdate(){
		GameObject monkey = GameObject.Find("Player");
		if(null != monkey){
			transform.position = monkey.transform.position;
		}
	}
}
