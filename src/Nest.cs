/*
 * When the Player enters the nest's trigger, a tucan is spawned and the nest destroys itself.
 */
using UnityEngine;

public class Nest : MonoBehaviour {
	
	void Start () 
	{

	}
	
	void Update () 
	{

	}
	
	void OnTriggerEnter(Collider collisionInfo){
		if(collisionInfo.collider.name == "Player"){
			Player player = collisionInfo.gameObject.GetComponent<Player>();
			if(null != player){
				//attack!
				TucanAttack(collisionInfo.gameObject);

				Destroy(gameObject);
			}
		}
	}

	private void TucanAttack(GameObject Attacker){
		GameObject tucan = Instantiate (Resources.Load ("obj_tucan")) as GameObject;
		Tucan tcTucan = tucan.GetComponent<Tucan>();
		
		// Begin receives true when the nest sits right of x 500.
		tcTucan.Begin(transform.position.x > 500f);
	}
}
