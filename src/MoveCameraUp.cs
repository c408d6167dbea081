/*
 * After StartMoveCameraTime the camera climbs at a speed that grows by CamAcceleration per second.
 * It also follows the Player upward whenever the player is more than MaxPlayerDist above it. It
 * draws the score and star count as well.
 */
using UnityEngine;

public class MoveCameraUp : MonoBehaviour {

	private float m_totTime = 0f;
	private float m_lastMonkeyPos = 0f;

	public float InitialSpeed=0.1f;

	public float MaxPlayerDist=1f;
	public float OffScreenDist=5f;

	public float StartMoveCameraTime=2.5f;

	public float CamAcceleration = 0.001f;

	void Start () {

	}

	void OnGUI() {
		GUI.color = new Color(0f, 0f, 0f);
		GameObject monkey = GameObject.Find("Player");

		if(null != monkey){
			Player player = monkey.GetComponent<Player>();
			if(null != player){
				GUI.Label (new Rect(0f, 0f, 128f, 32f), new GUIContent("Score: " + player.Score() + "\nStars: " + player.Stars() ));
			}
		}
	}

	void FixedUpdate() {
		m_totTime += Time.deltaTime;
		
		if(m_totTime > StartMoveCameraTime){
			// InitialSpeed is raised in place, so the inspector value is only the starting speed.
			InitialSpeed += Time.deltaTime * CamAcceleration;

			//start moving
			transform.position = new Vector3(   transform.position.x, 
			                                 transform.position.y + Time.deltaTime * InitialSpeed, 
			                                 transform.position.z);
		}

		GameObject monkey = GameObject.Find("Player");
		if( null != monkey ){
			if(monkey.transform.position.y - transform.position.y > MaxPlayerDist){

				// This adds the player's rise since the last step rather than the whole gap, so
				// the camera keeps pace without snapping to the player.
				transform.position = new Vector3(   transform.position.x, 
				                                 transform.position.y + (monkey.transform.position.y - m_lastMonkeyPos), 
				                                 transform.position.z);
			}

			m_lastMonkeyPos = monkey.transform.position.y;
		}
	}
}
