/*
 * A poo freezes on the first branch it enters and marks it, which weakens that branch's next
 * bounce; it is destroyed whenever it is not visible.
 */
using UnityEngine;

public class Poo : MonoBehaviour {
	private bool m_collided;

	void Update () {
		if(!renderer.isVisible){
			Destroy( gameObject );
		}
	}
	
	void OnTriggerEnter(Collider collisionInfo){
		if(m_collided){
			return ;
		}

		if(collisionInfo.name.Contains("obj_branch")){
			BranchEvents evBr = collisionInfo.gameObject.GetComponent<BranchEvents>();
			if(null != evBr){
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
				
				evBr.AddPoo();
				
				m_collided = true;
			}
		}
	}
}
