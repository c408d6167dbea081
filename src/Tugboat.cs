/*
 * A tugboat hazard. While the camera approaches, it flashes an inert copy of itself near the
 * camera as a warning. When the player plus MonkeyDistanceX reaches it, the tugboat stays that far
 * ahead of the player and throws a box at once and then every TimeThrowBox seconds, until it has
 * moved MaxFollowDistance. The static flag Hazards.isTugBoat is set in Start and cleared when
 * following ends. Thrown boxes are kept in a list so that GetClosestBox can find the nearest one
 * ahead of the camera.
 */
using UnityEngine;
using System.Collections;

public class Tugboat : MonoBehaviour {
	
	/// <summary>
	/// Marks the warning copy: its Update returns at once, so it never alerts, follows or throws.
	/// </summary>
	public bool Dummie;
	
	public int StarsForBananize = 1;
	
	public float MaxFollowDistance = 25f;
	
	public float MonkeyDistanceX = 9f;
	
	public float TimeThrowBox = 1f;
	
	private bool m_collided;
	
	private GameObject m_clone;
	
	private float m_visibleTime;
	
	private bool m_startedFollow;
	
	private bool m_ended;
	
	private float m_startedX;

	private float m_timeThrow;
	
	private ArrayList m_boxes;
	
	void Start() {
		m_boxes = new ArrayList();
		Hazards.isTugBoat = true;
	}
	
	private void Alert() {
		GameObject goCamera = GameObject.Find("MainCamera");
			
		Vector3 camPos = goCamera.camera.transform.position;
		
		// When the camera is within 9 units before the tugboat, the warning copy is destroyed, and
		// between 9 and 20 units it blinks.
		if(camPos.x > transform.position.x - 5f - 4f) {
			if(null != m_clone) {
				Destroy(m_clone);
				m_clone = null;
			}
		}
		else {
			if(goCamera.camera.transform.position.x > transform.position.x - 20f) {
				if(null == m_clone) {
					// The copy carries its own Tugboat component, so Dummie is set on it to keep
					// it inert.
					m_clone = Instantiate(gameObject) as GameObject;
					m_clone.GetComponent<Tugboat>().Dummie = true;
				}
				
				m_visibleTime += Time.deltaTime;
				
				// The copy blinks every half second. It sits 3 units ahead of the camera for the
				// first quarter second, is then moved 500 units down, and then the timer resets.
				if(m_visibleTime < 0.25f) {
					m_clone.transform.position = new Vector3(goCamera.camera.transform.position.x + 3f, gameObject.transform.position.y, gameObject.transform.position.z);
				}
				else {
					if(m_visibleTime < 0.5f) {
						m_clone.transform.position = new Vector3(goCamera.camera.transform.position.x + 3f, gameObject.transform.position.y - 500f, gameObject.transform.position.z);
					}
					else {
						m_visibleTime = 0;
					}
				}
			}
		}
	}
	
	void Update () {
		if(Dummie) {
			return;
		}
		
		Alert();
		Follower();
		Thrower();
	}
	
	private void Thrower() {
		if(m_ended) {
			return;
		}
		
		if(!m_startedFollow) {
			return;
		}
		
		m_timeThrow += Time.deltaTime;
		
		// The timer is reset to zero instead of being reduced, so any time beyond TimeThrowBox is
		// dropped.
		if(m_timeThrow >= TimeThrowBox) {
			Throw();
			m_timeThrow = 0f;
		}
	}
	
	private void Throw() {
		GameObject goPlayer = GameObject.Find("PlayerWater");
		
		if(null != goPlayer) {
			GameObject goBox = Instantiate(Resources.Load("obj_tugboat_box")) as GameObject;
			// Each box starts at the tugboat's height and depth, MonkeyDistanceX ahead of the
			// player.
			goBox.transform.position = new Vector3(goPlayer.transform.position.x + MonkeyDistanceX, transform.position.y, transform.position.z);
			m_boxes.Add(goBox);
		}
	}
	
	private void Follower() {
		GameObject goPlayer = GameObject.Find("PlayerWater");
		
		if(null != goPlayer) {
			
			if(!m_ended) {
				
				if(m_startedFollow) {
					transform.position = new Vector3(goPlayer.transform.position.x + MonkeyDistanceX, transform.position.y, transform.position.z);

					// For example, following that starts at x 100 with a limit of 25 ends once the
					// tugboat passes x 125.
					if(transform.position.x - m_startedX > MaxFollowDistance) {
						m_ended = true;
					}
				}
				else {
					// Following starts when the player's x plus the offset reaches the tugboat,
					// and the first box is thrown on that same frame.
					if(goPlayer.transform.position.x + MonkeyDistanceX >= transform.position.x) {
						m_startedX = goPlayer.transform.position.x + MonkeyDistanceX;
						m_startedFollow = true;
						Throw();
					}
				}
			}
			else {
				// m_startedFollow is cleared right after, so isTugBoat is cleared only once.
				if(m_startedFollow) {
					Hazards.isTugBoat = false;
				}
				m_startedFollow = false;
			}
		}
	}
	
	public GameObject GetClosestBox() {
		// Only boxes strictly ahead of the camera and closer than 999 units count, and the result
		// is null if none do or if the camera has no Camera component.
		float closestDistance = 999f;
		GameObject gRet = null;
		
		if(null != m_boxes) {
			GameObject goCamera = GameObject.Find("MainCamera");
			Camera cam = goCamera.GetComponent<Camera>();
			
			if(null != cam) {
				for(int i = 0; i < m_boxes.Count; i++) {
					GameObject go = m_boxes[i] as GameObject;
					
					float dist = go.transform.position.x - cam.transform.position.x;					
					
					if(dist > 0 && dist < closestDistance) {
						gRet = go;
						closestDistance = go.transform.position.x - cam.transform.position.x;
					}
				}
				
				return gRet;
			}
		}
		
		return null;
	}
}
