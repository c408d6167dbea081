using UnityEngine;

/// <summary>
/// Moves a cloud object sideways each time its owner calls Update, since this class gets no Unity
/// callbacks. Once the cloud leaves its x band it hands itself to Player.TerrainGen for removal.
/// </summary>
public class Cloud {

	private GameObject m_obj;
	private float m_speed = 20f;
	private float m_side = 1f;

	public Cloud(GameObject Obj){
		m_obj = Obj;
		SetPos();
	}

	public Cloud(GameObject Obj, float Side, float Speed){
		m_obj = Obj;
		m_speed = Speed;
		m_side = Side;
		SetPos();
	}
	
	private void SetPos(){
		// An object below y 80 is lifted to a random height from 80 to 100, and its z is pushed
		// back 5 about half the time.
		float objY = (m_obj.transform.position.y < 80f ? (80f + Random.Range(0f, 20f)) : m_obj.transform.position.y);
		m_obj.transform.position = new Vector3( m_obj.transform.position.x, 
		                                       objY,
		                                       m_obj.transform.position.z + (Random.Range(0f, 1f) > 0.5f ? -5 : 0));
	}

	public GameObject Obj(){
		return m_obj;
	}

	public float Speed(){
		return m_speed;
	}
	
	public float Side(){
		return m_side;
	}

	public void Update(){
		if(null != m_obj){
			m_obj.transform.position = new Vector3(m_obj.transform.position.x + Time.deltaTime * m_speed * m_side, 
			                                       m_obj.transform.position.y,
			                                       m_obj.transform.position.z);


			// Only a side of exactly 1 counts as rightward and ends past x 700; any other side
			// ends below x 300.
			if(m_side == 1f){ //right
				if(m_obj.transform.position.x > 700f){//destroy
					kill();
				}
			}else{ //left
				if(m_obj.transform.position.x < 300f){
					kill();
				}
			}
		}
	}
	public void kill(){
		Player.TerrainGen.RemoveCloud(this);
		m_obj = null;
	}
}
