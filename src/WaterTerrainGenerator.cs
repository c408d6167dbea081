using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps backdrops and water planes laid ahead of m_cam and destroys those left behind it. Both
/// jobs run every frame from Update.
/// </summary>
public class WaterTerrainGenerator : MonoBehaviour {
	
	public const float BACK_DISTANCE = 300f;
	
	public const float WP_SIZE = 139.9f;
	
	public const float WP_SIZE_H = 69.95f;
	
	public const float BACK_SIZE = 500f;
	
	public const float BACK_SIZE_H = 250f;
	
	public Camera m_cam;
		
	public ObjSpawner m_os;
	
	private ArrayList m_backs;
	
	private ArrayList m_planes;
	
	private float m_lastBackX;
	
	private float m_lastWpX = 500f;
	
	private int m_planesNum = 1;
	
	public float NextX() {
		// This is the x of the newest backdrop, because m_lastBackX is moved on by 500 after each
		// placement. For example, after backdrops at 0 and 500, m_lastBackX is 1000 and NextX
		// returns 500.
		return this.m_lastBackX - 500f;
	}
	
	private void Start() {
		this.m_planes = new ArrayList();
		this.m_backs = new ArrayList();
		// The first backdrop goes at x 0, and the first water plane at m_lastWpX's starting value
		// of 500.
		this.BackgroundSpawn();
		this.WaterPlaneSpawn();
	}
	
	
	private void Update() {
		this.BackgroundTrySpawn();
		this.BackgroundVisibility();
		this.WaterPlaneCheckVisibility();
		this.WaterPlaneTrySpawn();
	}
	
	
	private void BackgroundSpawn() {
		this.BackgroundSpawn("obj_back_floor");
		this.m_os.SpawnClouds();
	}
	
	
	private void BackgroundSpawn(string _backname) {
		GameObject gameObject = GameObject.Instantiate(Resources.Load(_backname)) as GameObject;
		Transform transform = gameObject.transform;
		Vector3 position = new Vector3(this.m_lastBackX, 200f, 300f);
		transform.position = position;
		this.m_lastBackX += 500f;
		this.m_backs.Add(gameObject);
	}
	
	
	private void BackgroundTrySpawn() {
		// Spawns when the camera passes half a backdrop before the newest one. With m_lastBackX at
		// 1000, that happens once the camera's x exceeds 250. At most one backdrop is added per
		// frame.
		if(this.m_cam.transform.position.x <= this.m_lastBackX - 500f - 250f) {
			return;
		}
		this.BackgroundSpawn();
	}
	
	
	private void BackgroundVisibility() {
		if(null == this.m_backs) {
			this.m_backs = new ArrayList();
		}
		for(int num = 0; num < this.m_backs.Count; num++) {
			GameObject gameObject = this.m_backs[num] as GameObject;
			if(null != gameObject) {
				Vector3 position = gameObject.transform.position;
				// A backdrop is destroyed once it lies more than one backdrop width (500) behind
				// the camera.
				if((double)position.x < (double)this.m_cam.transform.position.x - 500.0) {
					this.m_backs.RemoveAt(num);
					UnityEngine.Object.DestroyObject(gameObject);
					num--;
				}
			}
		}
	}
	
	
	private void WaterPlaneSpawn() {
		// Random.Range with ints excludes the upper bound, so this picks from 1 to m_planesNum.
		// With m_planesNum at 1, it is always obj_water_plane_1.
		this.WaterPlaneSpawn("obj_water_plane_" + UnityEngine.Random.Range(1, this.m_planesNum + 1));
	}
	
	
	private void WaterPlaneSpawn(string _planename) {
		GameObject gameObject = GameObject.Instantiate(Resources.Load(_planename)) as GameObject;
		Transform transform = gameObject.transform;
		Vector3 position = new Vector3(this.m_lastWpX, 0f, 0f);
		transform.position = position;
		// Planes tile every 139.9, which matches WP_SIZE.
		this.m_lastWpX += 139.9f;
		this.m_planes.Add(gameObject);
	}
	
	
	private void WaterPlaneTrySpawn() {
		// Spawns once the camera is within half a plane of the newest plane. With planes at 500
		// and 639.9, the threshold is 569.95.
		if(this.m_cam.transform.position.x <= this.m_lastWpX - 139.9f - 69.95f) {
			return;
		}
		this.WaterPlaneSpawn();
	}
	
	
	private void WaterPlaneCheckVisibility() {
		for(int num = 0; num < this.m_planes.Count; num++) {
			GameObject gameObject = this.m_planes[num] as GameObject;
			if(null != gameObject) {
				Vector3 position = gameObject.transform.position;
				if((double)position.x < (double)this.m_cam.transform.position.x - 139.899993896484) {
					this.m_planes.RemoveAt(num);
					UnityEngine.Object.DestroyObject(gameObject);
					num--;
				}
			}
		}
	}
}
