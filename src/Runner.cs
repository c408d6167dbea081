/*
 * The runner gains speed by pressing left and right in turn. TrackMouse spots each press on the
 * opposite side and adds speed based on the gap since the previous press. SpeedUpdate then
 * subtracts deceleration, clamps the result and writes it to the rigidbody's x velocity. Both
 * steps stop while SlowMotionJump reports a jump. OnGUI runs a Ready/Set/Go countdown that allows
 * the start, and a press before it ends sets the lose state, which shows retry buttons.
 */
using UnityEngine;

public class Runner : MonoBehaviour {
	
	public float MaxSpeed = 10f;
	
	public float DesaccelerationRatio = 0.25f;

	private bool m_start;
	
	private float m_elapsed;
	
	private float m_time;
	
	private float m_speed;
	
	private float m_accel;
	
	private float m_desaccel;
	
	public const int NONE = 0;
	
	public const int LEFT = 1;
	
	public const int RIGHT = 2;
	
	/// <summary>
	/// Side of the last press: NONE before the first press, then alternating between LEFT and RIGHT
	/// through Switch.
	/// </summary>
	private int m_cur;
	
	private SlowMotionJump m_jump;
	
	private bool m_canStart;
	
	private float m_startTime;
	
	private bool m_lose;
	
	// Use this for initialization
	void Start () {
		m_jump = gameObject.GetComponent<SlowMotionJump>();
	}
	
	// Update is called once per frame
	void Update () {
		if(m_jump.Jumping()) {
			return;
		}
			
		TrackMouse();
		SpeedUpdate();
	}

	public float Speed() {
		return m_speed;
	}
		
	private void SpeedUpdate() {
		m_speed -= m_desaccel;	
			
		// Speed is limited to the range 0 to MaxSpeed after deceleration is applied and before it
		// becomes the velocity.
		if(m_speed > MaxSpeed) {
			m_speed = MaxSpeed;
		}
		else {
			if(m_speed < 0) {
				m_speed = 0;
			}
		}
		
		transform.rigidbody.velocity = new Vector3(m_speed, 0, 0);
	}
	
	private bool Clicked() {		
		return Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonUp(0);
	}
	
	private bool Left() {
		return Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetMouseButtonDown(0);
	}
	
	private bool Right() {
		return Input.GetKeyDown(KeyCode.X) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetMouseButtonDown(1);
	}
	
	/// <summary>
	/// True only for a press on the side opposite m_cur, so pressing the same side twice adds
	/// nothing.
	/// </summary>
	private bool Expecting() {
		if(m_cur == LEFT) {
			return Right();
		}
		else {
			if(m_cur == RIGHT) {
				return Left();
			}
		}
	
		return false;
	}
	
	private void Switch() {	
		if(m_cur == LEFT) {
			m_cur = RIGHT;
		}
		else {
			if(m_cur == RIGHT) {
				m_cur = LEFT;
			}
			else {
				if(Left()) {
					m_cur = LEFT;
				}
				else {
					m_cur = RIGHT;
				}
			}
		}
	}
		
	private void TrackMouse() {		
		if(m_start) {
			// The deceleration is recomputed each frame from frame time. For example, 0.02 / 0.25
			// takes 0.08 off the speed in that frame.
			m_desaccel = Time.deltaTime / DesaccelerationRatio;
			
			if(Expecting()) {
				// The first alternating press only records a timestamp, and speed is added from
				// the second press onward.
				if(m_time == 0) {
					m_time = Time.time;
				}
				else {
					m_elapsed = Time.time - m_time;
					
					if(m_elapsed > 1f) {
						m_elapsed = 1f;
					}
		
					// The gap is capped at one second, so each press adds at least 0.1. A gap of
					// 0.2 s adds (1/0.2)/100*10 = 0.5.
					m_accel = ((1f / m_elapsed) / 100f) * 10f;
					m_speed += m_accel;
					m_time = Time.time;
				}
				
				Switch();
			}
			else {
				m_accel -= Time.deltaTime / 10f;
				if(m_accel < 0) {
					m_accel = 0;
				}
			}
		}
		else {
			// Before the start, a press after GO begins the run and sets the first side, while a
			// press during the countdown loses at once.
			if(Left() || Right()) {
				if(m_canStart) {
					m_start = true;
					Switch();
				}
				else {
					m_lose = true;
				}
			}
		}
	}
	
	private void OnGUI() {
		if(!m_lose) {
			
			Rect rect;
			GUI.color = new Color(255, 255, 255);
			
			rect = new Rect(240, 120, 128, 64);
			// OnGUI runs more than once a frame, so the countdown advances on the repaint only.
			if(Event.current.type == EventType.Repaint) {
				m_startTime += Time.deltaTime;
			}
			
			// The countdown shows Ready up to 1 s and SET up to 2 s. After that the start is
			// allowed, and GO! stays on screen until 2.5 s.
			if(m_startTime <= 1) {
				GUI.TextArea(rect, "Ready");
			}
			else {
				if(m_startTime <= 2) {
					GUI.TextArea(rect, "SET");
				}
				else {
					m_canStart = true;
					if(m_startTime <= 2.5f) {
						GUI.TextArea(rect, "GO!");
					}
				}
			}
		}
		
		if(m_start && !m_jump.Jumping()) {
			GUI.color = new Color(0f, 255, 0f);
			Rect rect = new Rect(32, 64, 568, 32);		
			GUI.HorizontalSlider(rect, m_speed, 0, MaxSpeed);
		}
		
		if(m_lose) {
			GUI.color = new Color(0f, 255, 0f);
			
			Rect rect = new Rect(260, 200, 128, 64);
			// RETRY reloads the WhackATree scene, and the other button loads SportsScreen.
			if(GUI.Button(rect, new GUIContent("RETRY"))) {
				Application.LoadLevel("WhackATree");
			}
			
			rect = new Rect(260, 264, 128, 64);
			if(GUI.Button(rect, new GUIContent("SELECT OTHER\nSPORT"))) {
				Application.LoadLevel("SportsScreen");
			}
		}
	}
	
	/// <summary>
	/// SlowMotionJump sets this when the player clicks past the jump line.
	/// </summary>
	public bool Lose {
		get {
			return m_lose;
		}
		set {
			m_lose = value;
		}
	}
}
