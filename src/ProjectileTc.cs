/*
 * Holding the mouse or Z spawns a banana at most every FREQ seconds, and m_time starts full so the
 * first press fires at once.
 */
using UnityEngine;

public class ProjectileTc : MonoBehaviour {
	public float FREQ = 0.5f;

	private float m_time=0.5f;


	void Start () 
	{

	}
	void Update () 
	{
		m_time += Time.deltaTime;
		if(Clicked() && m_time > FREQ){
			m_time = 0;
			CreateBanana();
		}
	}


	private void CreateBanana(){
		Instantiate (Resources.Load ("obj_banana_tc"));
	}

	private bool Clicked(){
		return Input.GetMouseButton(0) || Input.GetKey (KeyCode.Z);
	}
}
