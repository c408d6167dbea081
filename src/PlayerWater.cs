using UnityEngine;

/// <summary>
/// The water race's rider. It rides forward in x at Speed plus HazardBoost, which eases back to 0, and
/// carries m_cam along. Space or a click jumps it out of the bowl; it ends after RaceLength.
/// </summary>
public class PlayerWater : MonoBehaviour {
	
	public Camera m_cam;
	
	public float Speed = 10f;
	
	public float JumpSpeed = 8f;
	
	public float RaceLength = 200f;
	
	public float BoostRecovery = 2f;
	
	public float HazardBoost;
	
	public float BowlTouched;
	
	private float m_startX;
	
	private float m_waterY;
	
	private float m_ySpeed;
	
	private bool m_jumping;
	
	private bool m_ended;
	
	void Start() {
		m_startX = transform.position.x;
		m_waterY = transform.position.y;
	}
	
	void Update() {
		if(m_ended) {
			return;
		}
		
		float dx = Time.deltaTime * (Speed + HazardBoost);
		
		float ease = Time.deltaTime * BoostRecovery;
		if(HazardBoost > ease) {
			HazardBoost -= ease;
		}
		else {
			HazardBoost = (HazardBoost < -ease) ? HazardBoost + ease : 0f;
		}
		
		if(!m_jumping && (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))) {
			m_jumping = true;
			m_ySpeed = JumpSpeed;
		}
		
		float y = transform.position.y;
		if(m_jumping) {
			// Back down on the water, the jump ends.
			m_ySpeed += Physics.gravity.y * Time.deltaTime;
			y += m_ySpeed * Time.deltaTime;
			if(y <= m_waterY) {
				y = m_waterY;
				m_jumping = false;
			}
		}
		
		transform.position = new Vector3(transform.position.x + dx, y, transform.position.z);
		m_cam.transform.position = new Vector3(m_cam.transform.position.x + dx, m_cam.transform.position.y, m_cam.transform.position.z);
		
		if(transform.position.x - m_startX >= RaceLength) {
			m_ended = true;
			Debug.Log("Race ended");
		}
	}
	
	public bool Ended() {
		return m_ended;
	}
}
