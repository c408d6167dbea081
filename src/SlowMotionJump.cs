/*
 * Runs the final charged jump toward the tree. A click inside the jump window slows time to
 * BulletTime and starts charging while the button is held, up to ChargeTime. When charging stops,
 * time scale goes back to 1, and every later frame pushes the player right and up with a force
 * scaled by the charge and by the runner's fraction of maximum speed. Clicking past the window
 * stops the player and marks the runner as lost.
 */
using UnityEngine;

public class SlowMotionJump : MonoBehaviour {
	
	public float TreeDistance = 10f;
	
	public float JumpDistance = 20f;
	
	public float ChargeTime = 1.5f;
	
	public float BulletTime = 0.01f;
	
	public float MaxJumpForce = 100f;
	
	private float m_line;
	
	private float m_min;
	
	private GameObject m_tree;
	
	private GameObject m_player;
	
	private Runner m_runner;
	
	private bool m_start;
	
	private bool m_counting;
	
	private float m_elapsed;
	
	// Use this for initialization
	void Start () {
		m_tree = GameObject.Find("WhackedTree");
		// m_line is the last x at which a jump can start and m_min is the first. With the tree at
		// x 100, the window is 80 to 90.
		m_line = m_tree.transform.position.x - TreeDistance;
		m_min = m_tree.transform.position.x - JumpDistance;
		m_player = gameObject;
		m_runner = m_player.GetComponent<Runner>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!m_start && Clicked()) {
			if(m_player.transform.position.x >= m_min && m_player.transform.position.x <= m_line) {
				m_start = true;
				m_counting = true;
				Time.timeScale = BulletTime;
			}
			else {
				if(m_player.transform.position.x > m_line) {
					m_player.rigidbody.velocity = new Vector3(0f, 0f, 0f);
					m_runner.Lose = true;

				}
			}
		}
		
		if(!m_start) {
			return;
		}
		
		if(m_counting) {
			if(KeyDown()) {
				// Charging uses fixedDeltaTime, which timeScale does not slow, so it fills at real
				// speed during bullet time.
				m_elapsed += Time.fixedDeltaTime;
				
				if(m_elapsed >= ChargeTime) {
					StopCounting();
				}
			}
			else {
				StopCounting();
			}
		}
		
		if(!m_counting) {
			float speedFactor = m_runner.Speed() / m_runner.MaxSpeed;
			float jumpForce = m_elapsed * MaxJumpForce / ChargeTime;
			
			// Example: a charge of 0.75 out of 1.5 with MaxJumpForce 100 gives 50, and a speed
			// factor of 0.5 cuts it to 25 on each axis.
			float force = jumpForce * speedFactor;

			m_player.rigidbody.AddForce(Vector3.right * force);
			m_player.rigidbody.AddForce(Vector3.up * force);
		}
	}
	
	private void StopCounting() {
		m_counting = false;
		Time.timeScale = 1f;
	}
	
	public bool Jumping() {
		return m_start;
	}
	
	private bool KeyDown() {
		return Input.GetKey(KeyCode.Space) || Input.GetMouseButton(0);
	}
	
	private bool Clicked() {
		return Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0);
	}
	
	private void OnGUI() {
		if(!m_start) {
			return;
		}
		
		if(m_start) {
			GUI.color = new Color(0f, 255, 0f);
			Rect rect = new Rect(32, 96, 568, 32);		
			GUI.HorizontalSlider(rect, m_elapsed, 0, ChargeTime);
		}
	}
	
	private void OnCollisionEnter(Collision _collider) {
		// Touching any object whose name contains obj_trunk stops the player.
		if(_collider.gameObject.name.Contains("obj_trunk")) {
			Debug.Log("Velocity: " + m_player.rigidbody.velocity);
			m_player.rigidbody.velocity = new Vector3(0f, 0f, 0f);
		}
	}
}
