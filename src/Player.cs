/*
 * Drives the climbing monkey. The first jump waits for space or a click; later jumps come from
 * landing on Terrain or from branch triggers. Each jump turns branch colliders off through
 * TerrainGen, and they are turned back on once the monkey starts falling. Sideways input moves the
 * monkey, but past a screen edge it punches the monkey back inward and blocks input for
 * PunchHitTime. The score is the highest y reached, and leaving view after the first jump ends the
 * run.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	/// <summary>
	/// Half the monkey's on-screen width in pixels: a pointer within this distance of its centre
	/// moves it neither way.
	/// </summary>
	public const float MonkeyPixHWidth = 32f; //pix
	public const float MonkeyMaxOffScreenDist = 0f; //tiles
	
	/// <summary>
	/// This is static so Cloud, RandomObj and this class can reach the generator without a
	/// reference; when it is null, branch toggling is skipped.
	/// </summary>
	public static TerrainGenerator TerrainGen;
	
	public Camera m_cam;
	
	private bool m_ended = false;
	private bool m_notFirst = false; //Check if it's not the first time for lose screen
	
	private bool m_jumping;
	/// <summary>
	/// Counts down in FixedUpdate; while it is above zero, movement input is ignored.
	/// </summary>
	private float m_onHit; //Wait the time necessary for punching again
	
	private Vector3 m_player2dPos;
	
	public float force = 180f;
	public float move = 10f;
	public float camDistance = 10f;
	
	public float PunchForce = 300f;
	
	public float PunchBorderTime = 1f;
	public float PunchHitTime = 0.5f;
	
	private bool m_colliding = true;
	/// <summary>
	/// Set at the end of each FixedUpdate, so during a step it holds the previous step's y.
	/// </summary>
	private float m_lastY = -100f; //to determine if it is going down or up
	
	/// <summary>
	/// Score and stars are static so StarObj can add to them directly; Start sets them back to 0 for
	/// each new climb.
	/// </summary>
	public static float m_score = 0f;
	public static int m_stars = 0;

	private bool m_firstJump=true;
	
	void Start()
	{	
		m_score = 0f;
		m_stars = 0;
	}

	public int Stars(){
		return m_stars;
	}

	public float Score(){
		return m_score;
	}

	private void CheckScore(){
		if(m_score < transform.position.y){
			m_score = transform.position.y;
		}
	}
	
	void FixedUpdate()
	{
		if(m_ended){
			return;
		}

		transform.position = new Vector3(transform.position.x, transform.position.y, camDistance);
		// Rising ends on the first step whose y is below the previous one, and branches are
		// re-enabled then so the monkey can land on them.
		if(m_jumping)
		{
			if(transform.position.y < m_lastY){//Going down
				if(null != TerrainGen){
					TerrainGen.BranchsEnable();
				}
				
				m_jumping = false;
			}
		}else{
			if(m_firstJump && m_colliding){
				if(Input.GetKey(KeyCode.Space) ||
				   Input.GetMouseButton(0) //touch
				   ){
					Jump();
					m_colliding = false;
					m_firstJump = false;
					m_notFirst = true;
				}
			}
		}
		
		if(m_onHit <= 0f){
			m_player2dPos = m_cam.WorldToScreenPoint(transform.position);
			// A screen x at or below 0 means the monkey is past the left edge, so a left request
			// becomes a rightward punch instead.
			if(m_player2dPos.x > 0f){ //is not off the screen left
				if(WantMoveLeft()){
					MoveLeft();
				}
			}else{
				if(WantMoveLeft()){
					PunchRight();
				}
			}
			
			if(m_player2dPos.x < Screen.width - MonkeyMaxOffScreenDist){ //is not off the screen right
				if(WantMoveRight()){
					MoveRight();
				}
			}else{
				if(WantMoveRight()){
					PunchLeft();
				}
			}
		}else{
			m_onHit -= Time.deltaTime;
		}
		
		m_lastY = transform.position.y;
		
		CheckLose();
		CheckScore();
	}
	private void CheckLose(){
		// m_notFirst means the run can only be lost after the first jump.
		if(!m_ended && !renderer.isVisible && m_notFirst){
			m_ended = true;
			Debug.Log ("You Lose", this);
		}
	}
	
	public void PunchRight(){
		PunchRight(PunchForce);
	}

	public void PunchRight(float _force){
		rigidbody.AddForce( Vector3.right * _force ); //Punch right
		m_onHit = PunchHitTime;
	}
	
	public void PunchLeft(){
		PunchLeft(PunchForce);
	}
	
	public void PunchLeft(float _force){
		rigidbody.AddForce( Vector3.left * _force );//Punch left
		m_onHit = PunchHitTime;
	}
	
	private bool WantMoveLeft(){
		return Input.GetKey(KeyCode.LeftArrow) ||
			Input.mousePosition.x < m_player2dPos.x - MonkeyPixHWidth;
	}
	
	private bool WantMoveRight(){
		return Input.GetKey(KeyCode.RightArrow) ||
			Input.mousePosition.x > m_player2dPos.x + MonkeyPixHWidth;
	}
	
	void OnCollisionExit(Collision collisionInfo){
		// Contacts during the first-jump wait or while rising leave the grounded flag unchanged.
		if(!m_firstJump && !m_jumping){
			m_colliding=false;
		}
	}
	
	void OnCollisionEnter(Collision collisionInfo){
		if(!m_firstJump && !m_jumping){
			if(collisionInfo.collider.name == "Terrain"){
				m_colliding=true;

				// Landing on Terrain jumps again at once with the base force.
				Jump (0f);
			}
		}
	}//collision

	public bool Colliding{
		get{
			return m_colliding;
		}
		set{
			m_colliding = value;
		}
	}

	public bool FirstJump(){
		return m_firstJump;
	}

	public bool Jumping{
		get{
			return m_jumping;
		}
		set{
			m_jumping = value;
		}
	}

	public void MoveLeft(){
		MoveLeft(move);
	}
	
	public void MoveRight(){
		MoveRight(move);
	}
	
	public void MoveLeft(float move){
		Vector3 newPos = new Vector3(transform.position.x - Time.deltaTime * move, transform.position.y, camDistance);
		rigidbody.MovePosition(newPos);
	}
	
	public void MoveRight(float move){
		Vector3 newPos = new Vector3(transform.position.x + Time.deltaTime * move, transform.position.y, camDistance);
		rigidbody.MovePosition(newPos);
	}

	public void Jump(){
		Jump(0f); //No extra force
	}

	public void Jump(float extraForce){
		float tForce = force + extraForce;
		
		// Velocity is zeroed first so every jump gets the same impulse, whatever the fall speed.
		rigidbody.velocity = new Vector3();
		rigidbody.AddForce( Vector3.up * tForce );

		if(null != TerrainGen){
			TerrainGen.BranchsDisable();
		}

		m_jumping = true;
	}
	
	void OnGUI() {
		if(m_ended){
			GUI.color = new Color(0f, 255f, 0f);
			//Restart
			Rect buttonRect = new Rect(260f, 200f, 128f, 64f);
			if (GUI.Button (buttonRect, new GUIContent("RETRY"))){
				// Reloading the level rebuilds the scene, and Start then clears the static score
				// and stars.
				Application.LoadLevel("TreeClimbing");
			}
			
			//Other sports
			Rect buttonRect2 = new Rect(260f, 200f + 64f, 128f, 64f);
			if (GUI.Button (buttonRect2, new GUIContent("SELECT OTHER\nSPORT"))){
				Application.LoadLevel("SportsScreen");
			}
		}
	}
	
}
