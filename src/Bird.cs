/*
 * A bird waits until the camera's y plus DistanceToCamera rises past it, then rides at that height
 * for FollowTime seconds. After that it drops one poo and flies right until it is no longer
 * visible. Entering a banana trigger destroys both the bird and the banana.
 */
using UnityEngine;

public class Bird : MonoBehaviour {
	private bool m_startedFollowing = false;
	private bool m_escape = false;
	private float m_elapsed = 0f;

	public float FollowTime=2f;
	public float DistanceToCamera=3f;

	void Update () 
	{
		GameObject cam = GameObject.Find("MainCamera");
		if(null != cam){
			Camera mainCam = cam.GetComponent<Camera>();

			if(!m_startedFollowing){
				// Following starts once the camera y plus DistanceToCamera passes the bird: camera
				// at 10 and bird at 12.5 with a distance of 3 gives 13 > 12.5.
				if(mainCam.transform.position.y + DistanceToCamera > transform.position.y){
					m_startedFollowing = true;
				}
			}else{
				if(mainCam.transform.position.y + DistanceToCamera > transform.position.y){
					transform.position = new Vector3(transform.position.x, 
					                                 mainCam.transform.position.y + DistanceToCamera, 
					                                 transform.position.z);
				}

				m_elapsed += Time.deltaTime;
				if(m_elapsed >= FollowTime){
					DropPoo();
				}
			}

			if(m_escape){
				transform.position = new Vector3(transform.position.x + Time.deltaTime * 4f, 
				                                 transform.position.y, 
				                                 transform.position.z);
				if(!renderer.isVisible){
					Destroy( gameObject );
				}
			}
		}
	}

	private void DropPoo(){
		// The m_escape guard keeps this to one poo, because m_elapsed stays past FollowTime and
		// Update keeps calling here on later frames.
		if(!m_escape){
			GameObject poo = Instantiate (Resources.Load ("obj_poo")) as GameObject;
			poo.transform.position = new Vector3(transform.position.x, 
			                                     transform.position.y, 
			                                     transform.position.z);
			m_startedFollowing = false;
			m_escape = true;
		}
	}
	
	void OnTriggerEnter(Collider collisionInfo){
		if(collisionInfo.name.Contains("obj_banana")){
			Destroy(gameObject);
			Destroy(collisionInfo.gameObject);
		}
	}
}
