using UnityEngine;

/// <summary>
/// The bird a nest sends: it starts at the side of the screen Begin names, flies across at the
/// player's height and pushes the player away from it on touch.
/// </summary>
public class Tucan : MonoBehaviour {
	
	public float Speed = 6f;
	public float SideDistance = 7f;
	
	private float m_dir = 1f; //1 flies right, -1 flies left
	private bool m_seen;
	
	public void Begin(bool fromRight){
		m_dir = (fromRight ? -1f : 1f);
		
		GameObject cam = GameObject.Find("MainCamera");
		transform.position = new Vector3(cam.transform.position.x - m_dir * SideDistance, 
		                                 transform.position.y, 
		                                 transform.position.z);
		FollowPlayerHeight();
	}
	
	void Update () {
		transform.position = new Vector3(transform.position.x + Time.deltaTime * Speed * m_dir, 
		                                 transform.position.y, 
		                                 transform.position.z);
		FollowPlayerHeight();
		
		if(renderer.isVisible){
			m_seen = true;
		}else if(m_seen){
			Destroy( gameObject );
		}
	}
	
	private void FollowPlayerHeight(){
		GameObject monkey = GameObject.Find("Player");
		if(null != monkey){
			transform.position = new Vector3(transform.position.x, monkey.transform.position.y, monkey.transform.position.z);
		}
	}
	
	void OnTriggerEnter(Collider collisionInfo){
		if(collisionInfo.name == "Player"){
			Player player = collisionInfo.gameObject.GetComponent<Player>();
			if(null != player){
				//pushed away from the tucan, the way it flies
				if(m_dir > 0f){
					player.PunchRight();
				}else{
					player.PunchLeft();
				}
			}
		}
	}
}
