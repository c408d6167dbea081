using UnityEngine;
using System.Collections;

/// <summary>
/// Lays rows of branches ahead of m_cam as it climbs, now and then with a star, a nest or a bird on
/// them, and destroys what the camera has left far below. It also moves the clouds and random objects
/// drifting across the sky.
/// </summary>
public class TerrainGenerator : MonoBehaviour {
	
	public const float TREE_X = 500f;
	public const int BRANCH_TYPES = 4; //branchs' name (obj_branch_X), X is BranchEvents.Type
	public const int OBJ_RANDOM_NUM = 2; //random objs' name (obj_random_X)
	
	public Camera m_cam;
	
	public float RowDistance = 2f;
	public float AheadDistance = 15f;
	public float BehindDistance = 15f;
	public float BranchSpread = 3f;
	
	public float StarChance = 0.3f;
	public float NestChance = 0.1f;
	public float BirdChance = 0.1f;
	
	public float SkyObjSpawnTime = 3f;
	public float SkyObjSpeed = 20f;
	
	private ArrayList m_branchs;
	private ArrayList m_objs; //stars, nests and birds
	private ArrayList m_clouds;
	private ArrayList m_randomObjs;
	
	private float m_nextRowY;
	private float m_skyTime = 0f;
	
	void Start () {
		Player.TerrainGen = this;
		
		m_branchs = new ArrayList();
		m_objs = new ArrayList();
		m_clouds = new ArrayList();
		m_randomObjs = new ArrayList();
		
		m_nextRowY = RowDistance;
	}
	
	void Update () {
		while(m_nextRowY < m_cam.transform.position.y + AheadDistance){
			LayRow();
		}
		
		for(int i=m_branchs.Count-1; i>=0; i--){
			BranchEvents branch = m_branchs[i] as BranchEvents;
			if(null == branch || RemoveBelow(branch.Obj())){
				m_branchs.RemoveAt(i);
			}
		}
		
		for(int i=m_objs.Count-1; i>=0; i--){
			if(RemoveBelow(m_objs[i] as GameObject)){
				m_objs.RemoveAt(i);
			}
		}
		
		SkyUpdate();
	}
	
	private bool RemoveBelow(GameObject obj){
		// Objects already gone (a nest that released its bird, a bird knocked out) are dropped too.
		if(null == obj){
			return true;
		}
		
		if(obj.transform.position.y < m_cam.transform.position.y - BehindDistance){
			Destroy(obj);
			return true;
		}
		
		return false;
	}
	
	private void LayRow(){
		float branchX = TREE_X + Random.Range(-BranchSpread, BranchSpread);
		GameObject branch = Place("obj_branch_" + Random.Range(0, BRANCH_TYPES), branchX, m_nextRowY);
		m_branchs.Add(branch.GetComponent<BranchEvents>());
		
		float chance = Random.Range(0f, 1f);
		if(chance < StarChance){
			m_objs.Add(Place("obj_star", branchX, m_nextRowY + 1.5f));
		}else if(chance < StarChance + NestChance){
			m_objs.Add(Place("obj_nest", branchX, m_nextRowY + 0.75f));
		}else if(chance < StarChance + NestChance + BirdChance){
			m_objs.Add(Place("obj_bird", branchX, m_nextRowY));
		}
		
		m_nextRowY += RowDistance;
	}
	
	private GameObject Place(string name, float x, float y){
		GameObject obj = Instantiate (Resources.Load (name)) as GameObject;
		// The prefab's own z keeps it on the play plane.
		obj.transform.position = new Vector3(x, y, obj.transform.position.z);
		return obj;
	}
	
	private void SkyUpdate(){
		m_skyTime += Time.deltaTime;
		if(m_skyTime > SkyObjSpawnTime){
			m_skyTime = 0f;
			
			// Each drifts from one side to the other and is cleared past it (x 300 and 700).
			float side = (Random.Range(0f, 1f) > 0.5f ? 1f : -1f);
			float startX = (side == 1f ? 300f : 700f);
			if(Random.Range(0f, 1f) > 0.5f){
				m_clouds.Add(new Cloud(Place("obj_cloud", startX, m_cam.transform.position.y), side, SkyObjSpeed));
			}else{
				GameObject obj = Place("obj_random_" + Random.Range(1, OBJ_RANDOM_NUM+1), startX, m_cam.transform.position.y);
				m_randomObjs.Add(new RandomObj(obj, side, SkyObjSpeed));
			}
		}
		
		// Counting down, so a kill() removing the current one does not skip another.
		for(int i=m_clouds.Count-1; i>=0; i--){
			(m_clouds[i] as Cloud).Update();
		}
		
		for(int i=m_randomObjs.Count-1; i>=0; i--){
			(m_randomObjs[i] as RandomObj).Update();
		}
	}
	
	public void BranchsEnable(){
		foreach(BranchEvents branch in m_branchs){
			if(null != branch){
				branch.TriggerEnable();
			}
		}
	}
	
	public void BranchsDisable(){
		foreach(BranchEvents branch in m_branchs){
			if(null != branch){
				branch.TriggerDisable();
			}
		}
	}
	
	public void RemoveCloud(Cloud cloud){
		m_clouds.Remove(cloud);
		Destroy(cloud.Obj());
	}
	
	public void RemoveRandomObj(RandomObj obj){
		m_randomObjs.Remove(obj);
		Destroy(obj.Obj());
	}
}
