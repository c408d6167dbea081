/*
 * Streams scenery along x around the camera. Backdrops 500 units wide and water planes 139.9 wide
 * are loaded from Resources and placed end to end as the camera nears the last one. Each is
 * destroyed once it falls a full width behind the camera. Every backdrop spawn also calls the
 * ObjSpawner to spawn clouds.
 */
using UnityEngine;
using System.Collections;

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
		// m_lastBackX already points one width past the newest backdrop, so this returns that
		// backdrop's x.
		return m_lastBackX - BACK_SIZE;
	}
	
	private void Start() {
		m_planes = new ArrayList();
		m_backs = new ArrayList();
		BackgroundSpawn();
		WaterPlaneSpawn();
	}
	
	
	private void Update() {
		BackgroundTrySpawn();
		BackgroundVisibility();
		WaterPlaneCheckVisibility();
		WaterPlaneTrySpawn();
	}
	
	
	private void BackgroundSpawn() {
		BackgroundSpawn("obj_back_floor");
		m_os.SpawnClouds();
	}
	
	
	private void BackgroundSpawn(string _backname) {
		GameObject back = Instantiate(Resources.Load(_backname)) as GameObject;
		back.transform.position = new Vector3(m_lastBackX, 200f, BACK_DISTANCE);
		m_lastBackX += BACK_SIZE;
		m_backs.Add(back);
	}
	
	
	private void BackgroundTrySpawn() {
		// Example: a last backdrop at x 0 makes m_lastBackX 500, so spawning continues while the
		// camera is past x -250. At most one backdrop is added per frame.
		if(m_cam.transform.position.x <= m_lastBackX - BACK_SIZE - BACK_SIZE_H) {
			return;
		}
		BackgroundSpawn();
	}
	
	
	private void BackgroundVisibility() {
		if(null == m_backs) {
			m_backs = new ArrayList();
		}
		for(int i = 0; i < m_backs.Count; i++) {
			GameObject back = m_backs[i] as GameObject;
			if(null != back) {
				// A backdrop is destroyed once it lies more than one backdrop width behind the
				// camera.
				if(back.transform.position.x < m_cam.transform.position.x - BACK_SIZE) {
					// The index is stepped back after RemoveAt so the item that shifts into slot i
					// is not skipped.
					m_backs.RemoveAt(i);
					DestroyObject(back);
					i--;
				}
			}
		}
	}
	
	
	private void WaterPlaneSpawn() {
		// Integer Random.Range excludes its upper bound, so the names run from obj_water_plane_1
		// to obj_water_plane_m_planesNum.
		WaterPlaneSpawn("obj_water_plane_" + Random.Range(1, m_planesNum + 1));
	}
	
	
	private void WaterPlaneSpawn(string _planename) {
		GameObject plane = Instantiate(Resources.Load(_planename)) as GameObject;
		plane.transform.position = new Vector3(m_lastWpX, 0f, 0f);
		m_lastWpX += WP_SIZE;
		m_planes.Add(plane);
	}
	
	
	private void WaterPlaneTrySpawn() {
		if(m_cam.transform.position.x <= m_lastWpX - WP_SIZE - WP_SIZE_H) {
			return;
		}
		WaterPlaneSpawn();
	}
	
	
	private void WaterPlaneCheckVisibility() {
		for(int i = 0; i < m_planes.Count; i++) {
			GameObject plane = m_planes[i] as GameObject;
			if(null != plane) {
				if(plane.transform.position.x < m_cam.transform.position.x - WP_SIZE) {
					m_planes.RemoveAt(i);
					DestroyObject(plane);
					i--;
				}
			}
		}
	}
}
