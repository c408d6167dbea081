using UnityEngine;

/// <summary>
/// The host's part: builds each scene the way the engine would load it, with the prefabs Resources.Load
/// asks for as blank objects carrying the scripts and colliders their names imply.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Copied into PHPHandler.ServerUrl when SportsScreen is built, so a change made after that
	/// does not reach the loaded scene.
	/// </summary>
	public static string ServerUrl = "http://localhost:8080/";
	/// <summary>
	/// Every Build reseeds Random, so loading the same scene with the same input replays the same
	/// branch rows and spawns.
	/// </summary>
	public static int Seed = 1;

	public static bool Build(string name) {
		// Reset runs even for an unknown name, so a failed Build still leaves an empty scene
		// behind.
		Engine.Reset(Seed);
		switch(name) {
		case "WhackATree": WhackATree(); break;
		case "TreeClimbing": TreeClimbing(); break;
		case "Water": Water(); break;
		case "SportsScreen": SportsScreen(); break;
		default: return false;
		}
		return true;
	}

	/// <summary>An object at that place, seen by the camera, with a box collider when a size is given.</summary>
	static GameObject Make(string name, float x, float y, float z, float w = 0f, float h = 0f, float d = 0f, bool trigger = true) {
		GameObject obj = new GameObject(name);
		obj.transform.position = new Vector3(x, y, z);
		obj.AddComponent<Renderer>();
		// A zero width means no collider at all. Because trigger defaults to true, solid pieces
		// such as Floor and the players pass false.
		if(w > 0f) {
			Collider c = obj.AddComponent<Collider>();
			c.size = new Vector3(w, h, d);
			c.isTrigger = trigger;
		}
		return obj;
	}

	/// <summary>
	/// Prefabs sit at x 0 and y 0 with only their z chosen, because TerrainGenerator's Place moves
	/// a copy in x and y but keeps the prefab's z. Once registered, a prefab leaves the live scene,
	/// so it gets no frames and GameObject.Find skips it.
	/// </summary>
	static GameObject Prefab(string name, float z, float w = 0f, float h = 0f, float d = 0f) {
		GameObject obj = Make(name, 0f, 0f, z, w, h, d);
		Engine.RegisterPrefab(obj);
		return obj;
	}

	static Rigidbody Body(GameObject obj, float mass, bool kinematic) {
		Rigidbody rb = obj.AddComponent<Rigidbody>();
		rb.mass = mass;
		rb.isKinematic = kinematic;
		// Kinematic bodies, such as the branches, get no gravity; all others do.
		rb.useGravity = !kinematic;
		return rb;
	}

	static Camera MainCamera(float x, float y, float z) {
		// The name matters, because Tucan looks the camera up as MainCamera.
		return Make("MainCamera", x, y, z).AddComponent<Camera>();
	}

	static void WhackATree() {
		MainCamera(70f, 3f, -15f);
		Make("Floor", 50f, -0.5f, 0f, 200f, 1f, 10f, false);
		Make("WhackedTree", 100f, 5f, 0f);
		Make("obj_trunk", 100f, 5f, 0f, 1f, 10f, 4f, false);
		GameObject player = Make("Player", 60f, 0.5f, 0f, 1f, 1f, 1f, false);
		Body(player, 1f, false);
		player.AddComponent<Runner>();
		player.AddComponent<SlowMotionJump>();
	}

	static void TreeClimbing() {
		Camera cam = MainCamera(500f, 3f, 0f);
		cam.gameObject.AddComponent<MoveCameraUp>();
		// The m_cam links are set right after AddComponent. A script's Start runs only on the
		// first frame, so the links are already in place by then.
		cam.gameObject.AddComponent<TerrainGenerator>().m_cam = cam;
		// Named Player because Tucan finds the climber by that name.
		GameObject player = Make("Player", 500f, 0f, 10f, 1f, 1f, 1f, false);
		Body(player, 0.4f, false);
		player.AddComponent<Player>().m_cam = cam;
		player.AddComponent<ProjectileTc>();
		Make("BodyBox", 500f, 0f, 10f, 1f, 1f, 1f).AddComponent<BodyBox>();
		Make("Terrain", 500f, -1f, 10f, 40f, 1f, 4f, false);

		// One prefab per type, obj_branch_0 to obj_branch_3, matching LayRow's Random.Range(0,
		// BRANCH_TYPES), whose upper bound is exclusive.
		for(int type = 0; type < TerrainGenerator.BRANCH_TYPES; type++) {
			GameObject branch = Prefab("obj_branch_" + type, 10f, 4f, 0.5f, 2f);
			Body(branch, 1f, true);
			// Instantiate copies field values, so every spawned branch keeps this Type.
			branch.AddComponent<BranchEvents>().Type = type;
		}
		Prefab("obj_star", 10f, 1f, 1f, 2f).AddComponent<StarObj>();
		Prefab("obj_nest", 10f, 1f, 0.5f, 2f).AddComponent<Nest>();
		Prefab("obj_bird", 10f, 1f, 1f, 3f).AddComponent<Bird>();
		Prefab("obj_tucan", 10f, 1f, 1f, 2f).AddComponent<Tucan>();
		GameObject poo = Prefab("obj_poo", 10f, 0.3f, 0.3f, 2f);
		Body(poo, 1f, false);
		poo.AddComponent<Poo>();
		GameObject banana = Prefab("obj_banana_tc", 10f, 0.5f, 0.5f, 1f);
		Body(banana, 1f, false);
		banana.AddComponent<BananaTc>();
		Prefab("obj_cloud", 10f);
		// Two sky objects, numbered 1 and 2, which are the values Random.Range(1, OBJ_RANDOM_NUM +
		// 1) can return.
		Prefab("obj_random_1", 10f);
		Prefab("obj_random_2", 10f);
	}

	static void Water() {
		Camera cam = MainCamera(500f, 3f, -12f);
		GameObject generators = new GameObject("Generators");
		// The spawner and the terrain generator share one object and are linked to each other and
		// to the camera by hand.
		ObjSpawner spawner = generators.AddComponent<ObjSpawner>();
		WaterTerrainGenerator terrain = generators.AddComponent<WaterTerrainGenerator>();
		spawner.m_cam = cam;
		spawner.m_tg = terrain;
		terrain.m_cam = cam;
		terrain.m_os = spawner;

		// Hazards find the rider by the name PlayerWater, both to follow its z and to punish it.
		GameObject player = Make("PlayerWater", 500f, 1f, 0f, 1f, 1f, 1f, false);
		player.AddComponent<PlayerWater>().m_cam = cam;
		Make("Bowl", 500f, 1f, 0f, 1.5f, 1f, 1.5f).AddComponent<Bowl>();
		Bowl shadow = Make("BowlShadow", 500f, 0.2f, 0f).AddComponent<Bowl>();
		shadow.isRealBow = false;
		shadow.yFollow = false;
		shadow.Scale = true;

		Make("Rock", 520f, 1f, 0f, 1f, 1f, 1f).AddComponent<Rocks>();
		Make("Crab", 540f, 1f, 0f, 1f, 1f, 1f).AddComponent<Crab>();
		Make("RedBull", 560f, 1f, 0f, 1f, 1f, 1f).AddComponent<RedBull>();
		Make("Seagull", 580f, 3f, 0f, 1f, 1f, 1f).AddComponent<Seagull>();
		// A live banana rather than a prefab, starting high with gravity on; Hazard's name check
		// uses Contains on obj_banana, so it matches.
		Body(Make("obj_banana", 580f, 20f, 0f, 0.5f, 0.5f, 1f), 1f, false);
		Make("Whirlpool", 600f, 1f, 0f, 2f, 1f, 2f).AddComponent<Whirlpool>();
		Make("Tugboat", 640f, 2f, 8f).AddComponent<Tugboat>();

		Prefab("obj_back_floor", 300f);
		// The water plane's width comes from WaterTerrainGenerator.WP_SIZE.
		Prefab("obj_water_plane_1", 0f, WaterTerrainGenerator.WP_SIZE, 0.2f, 100f);
		Prefab("obj_cloud", ObjSpawner.CLOUDS_DISTANCE);
		Prefab("obj_random_1", 200f);
		Prefab("obj_random_2", 200f);
		GameObject box = Prefab("obj_tugboat_box", 0f, 1f, 1f, 1f);
		Body(box, 1f, false);
		box.AddComponent<TugboatBox>();
	}

	static void SportsScreen() {
		GameObject director = new GameObject("Director");
		Director kDirector = director.AddComponent<Director>();
		// Director, UserManager and PHPHandler share one object, and their references are wired
		// both ways before the first frame.
		kDirector.kUserManager = director.AddComponent<UserManager>();
		kDirector.PHP = director.AddComponent<PHPHandler>();
		kDirector.kUserManager.kDirector = kDirector;
		kDirector.PHP.ServerUrl = ServerUrl;
	}
}
