/*
 * Spawns clouds and random objects ahead of the terrain generator's next x. Each frame it scrolls
 * them left at m_speed and destroys any that fall 500 units behind the camera. Clouds are spawned
 * when SpawnClouds is called; random objects appear on a timer.
 */
using UnityEngine;
using System.Collections;

public class ObjSpawner : MonoBehaviour {

	public Camera m_cam;
	public WaterTerrainGenerator m_tg;
	
	private ArrayList m_objs;
	private ArrayList m_clouds;
	
	private float m_objTotTime = 0f;
	private float m_objNextTime = 0f;
	
	public float RandomObjSpawnTime = 15f;
	
	private float m_speed = 50f;
	
	public const float CLOUDS_DISTANCE = 290f;
	/// <summary>
	/// Integer Random.Range excludes its upper bound, so Range(1, OBJ_RANDOM_NUM+1) picks
	/// obj_random_1 or obj_random_2.
	/// </summary>
	public const int OBJ_RANDOM_NUM = 2; //random objs' name (obj_random_X)
	
	void Start () {
		m_objs = new ArrayList();
		m_clouds = new ArrayList();
	}

	private void CreateRandomObj(){
		GameObject randomObj = Instantiate (Resources.Load ("obj_random_" + Random.Range(1, OBJ_RANDOM_NUM+1) )) as GameObject;

		randomObj.transform.position = new Vector3(m_tg.NextX() + Random.Range(0f, 500f), 
		                                        randomObj.transform.position.y,
		                                        randomObj.transform.position.z);
		
		// It is kept in the cloud list so that CloudsUpdate scrolls it and removes it.
		m_clouds.Add(randomObj);
	}
	
	private void ObjectUpdate(){
		for(int i=0; i<m_objs.Count; i++){
			GameObject a = m_objs[i] as GameObject;
			a.transform.position = new Vector3(a.transform.position.x - Time.deltaTime * m_speed, a.transform.position.y, a.transform.position.z);
			if(a.transform.position.x < m_cam.transform.position.x - 500f){
				Debug.Log("Removed obj because: " + a.transform.position.x + " < " + (m_cam.transform.position.x - 500f));
				m_objs.RemoveAt(i);
				Destroy(a);
				i--;
			}
		}
		
		m_objTotTime += Time.deltaTime;
		// m_objNextTime starts at 0, so the first object appears on the first frame; after that
		// one appears every RandomObjSpawnTime seconds.
		if(m_objTotTime > m_objNextTime){
			m_objTotTime = 0;
			m_objNextTime = RandomObjSpawnTime;
			
			CreateRandomObj();
		}
	}
	
	void Update () {
		CloudsUpdate();
		ObjectUpdate();
	}
	
	public void SpawnClouds(){
		// Integer Range excludes 5, so this spawns one to four clouds.
		int numClouds = Random.Range(1, 5);
		for(int i=0; i<numClouds; i++){
			SpawnCloud();
		}
	}
	
	private void CloudsUpdate(){
		// Guards against a null list so the loop below cannot throw.
		if(null == m_clouds ){
			m_clouds = new ArrayList();
		}
		
		for(int i=0; i<m_clouds.Count; i++){
			GameObject a = m_clouds[i] as GameObject;
			a.transform.position = new Vector3(a.transform.position.x - Time.deltaTime * m_speed, a.transform.position.y, a.transform.position.z);
			if(a.transform.position.x < m_cam.transform.position.x - 500f){
				m_clouds.RemoveAt (i);
				Destroy(a);
				// i-- makes the loop recheck the element that shifted into the removed slot.
				i--;
			}
		}
	}
	
	private void SpawnCloud(){
		GameObject cloud = Instantiate (Resources.Load ("obj_cloud")) as GameObject;
		cloud.transform.position = new Vector3(m_tg.NextX() + Random.Range(0f, 500f), 
		                                       Random.Range(0f, 250f),
		                                       CLOUDS_DISTANCE);
		
		m_clouds.Add(cloud);
	}
}
