/*
 * Branch behaviour depends on Type. A Player landing in the trigger is bounced with extraForce,
 * and the collision count decides when breakable or tree branches start falling under gravity.
 */
using UnityEngine;

public class BranchEvents : MonoBehaviour {
	
	public int Type = 0;
	public static float BouncyBranchForce = 250f;
	public static float PooBranchForce = -150f;

	private int m_collide = 0;
	private bool m_isDestroyed = false;
	private bool m_havePoo;
	
	void Start () {
	
	}

	void Update () {
	
	}

	/// <summary>
	/// Type 1 falls on its second collision and Type 2 on its first; any other type only counts
	/// collisions.
	/// </summary>
	public void addCollide(){
		m_collide++;
		switch(Type){
		case 1: //Breakable
			if(m_collide > 1){
				rigidbody.isKinematic = false;
				rigidbody.useGravity = true;
				m_isDestroyed = true;
			}
			break;
		case 2: //tree
			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;
			m_isDestroyed = true;
			break;
		}
	}

	public int collisions(){
		return m_collide;
	}

	public bool destroyed(){
		return m_isDestroyed;
	}

	/// <summary>
	/// A bouncy branch adds 250 upward, and a poo adds -150 once and is then cleared, so a bouncy
	/// branch with poo gives 100 on one bounce and 250 after that.
	/// </summary>
	public float extraForce(){
		float force = 0f;
		if(Type == 3){ //Bouncy
			force += BouncyBranchForce;
		}

		if(m_havePoo){
			force += PooBranchForce;
			m_havePoo = false;
		}

		return force;
	}

	void OnTriggerEnter(Collider collisionInfo){
		if(collisionInfo.collider.name == "Player"){
			Player player = collisionInfo.gameObject.GetComponent<Player>();
			// The bounce is skipped before the player's first jump and while the player is still
			// rising, so one jump gets at most one bounce from this branch.
			if(null != player && !player.FirstJump() && !player.Jumping){ //not first
				player.Colliding = true;
				player.Jump(extraForce());
				addCollide();
			}
		}
	}

	public void TriggerEnable(){
		gameObject.collider.isTrigger = true;
	}

	public void TriggerDisable(){
		gameObject.collider.isTrigger = false;
	}

	public GameObject Obj(){
		return gameObject;
	}

	public void AddPoo(){
		m_havePoo = true;
	}
}
