// The host's part: level 1, built in code from the project's own classes as a scene would hold them.
// Sprites and clips are blank placeholders; the sprites are named after the gesture templates.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Level1
{
	/// <summary>
	/// Every parentless object Make creates, switched on together at the end of Build, which
	/// replaces the list first.
	/// </summary>
	static List<GameObject> roots;

	/// <summary>A root object starts inactive, so that its fields are set before it wakes.</summary>
	public static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		var g = new GameObject(name);
		if (parent == null)
		{
			g.SetActive(false);
			roots.Add(g);
		}
		else
		{
			// With worldPositionStays false the child keeps its local values as they are; the
			// world position set next is then turned into a local one under the parent.
			g.transform.SetParent(parent, false);
		}
		g.transform.position = position;
		return g;
	}

	/// <summary>
	/// An empty asset that only carries a name; SymbolController reads that name as its symbolName,
	/// so the Symbol child below gets the symbolName circle.
	/// </summary>
	static T Placeholder<T>(string name) where T : Object, new() { return new T { name = name }; }

	public static void Build()
	{
		roots = new List<GameObject>();
		GameObject ui = Make("Canvas", Vector3.zero);

		GameObject camera = Make("Main Camera", new Vector3(0, 1, 0));
		// The tag is what Camera.main looks for, and the waypoint callers send KeyMove through
		// Camera.main.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<SphereCollider>().isTrigger = true;
		GameObject healthScreen = Make("HealthScreen", Vector3.zero, ui.transform);
		// Program.Set fills private serialized fields by name through reflection; a misspelt name
		// throws ArgumentException.
		Program.Set(healthScreen.AddComponent<HealthScreen>(), "my_fill", Make("HealthFill", Vector3.zero, healthScreen.transform).AddComponent<RectTransform>());
		Image damageFlash = Make("DamageFlash", Vector3.zero, healthScreen.transform).AddComponent<Image>();
		damageFlash.color = Color.clear;
		Program.Set(healthScreen.GetComponent<HealthScreen>(), "damage_image", damageFlash);
		Program.Set(camera.AddComponent<PlayerHealth>(), "my_health_screen", healthScreen.GetComponent<HealthScreen>());
		camera.AddComponent<GestureReader>();
		camera.AddComponent<TapFire>();
		CameraWaypoint rail = camera.AddComponent<CameraWaypoint>();
		Program.Set(rail, "currentCameraPosition", camera.transform);
		Program.Set(rail, "checkpointIcon", Make("CheckpointIcon", Vector3.zero, ui.transform).AddComponent<Image>());
		camera.AddComponent<CheatKilling>();

		// The enemy prefab lies under an inactive holder, as a prefab is out of the scene.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject beacon = Make("Beacon", Vector3.zero, prefabs.transform);
		beacon.AddComponent<NavMeshAgent>();
		GameObject enemy = Make("Enemy", Vector3.zero, prefabs.transform);
		enemy.tag = "enemy";
		enemy.AddComponent<SpriteRenderer>().sprite = Placeholder<Sprite>("paperdoll");
		enemy.AddComponent<SphereCollider>().isTrigger = true;
		enemy.GetComponent<SphereCollider>().radius = 0.3f;
		enemy.AddComponent<Animator>();
		enemy.AddComponent<AudioSource>();
		enemy.AddComponent<EnemyAttack>();
		EnemyAnimation animation = enemy.AddComponent<EnemyAnimation>();
		Program.Set(animation, "walk_sound", Placeholder<AudioClip>("walk"));
		Program.Set(animation, "atk_sound", Placeholder<AudioClip>("attack"));
		Program.Set(animation, "die_sound", Placeholder<AudioClip>("die"));
		EnemyMovement movement = enemy.AddComponent<EnemyMovement>();
		Program.Set(movement, "radius", 0.3f);
		Program.Set(movement, "speed", 1.5f);
		Program.Set(movement, "acceleration", 8f);
		Program.Set(movement, "height", 1f);
		Program.Set(movement, "normal_dist_from_player", 2f);
		Program.Set(movement, "beacon_prefab", beacon);
		// With this one symbol, hitSymbol hides it, finds no other active SymbolController under
		// the enemy and calls DeathBegin rather than Flinch.
		GameObject symbol = Make("Symbol", new Vector3(0, 0.6f, 0), enemy.transform);
		symbol.AddComponent<SpriteRenderer>().sprite = Placeholder<Sprite>("circle");
		symbol.AddComponent<SymbolController>();

		WaypointParameters[] waypoints = new WaypointParameters[4];
		// Four waypoints ten units apart along z, named from 1: i = 2 gives waypoint3 at z 20.
		for (int i = 0; i < 4; i++)
		{
			waypoints[i] = Make("waypoint" + (i + 1), new Vector3(0, 1, 10 * i)).AddComponent<WaypointParameters>();
		}
		waypoints[0].moveTimePeriod = 1;
		waypoints[0].pauseOnReach = true;
		waypoints[0].pausePeriod = 1;
		EnemySpawner spawner = Make("SpawnPoint", new Vector3(0, 1, 18)).AddComponent<EnemySpawner>();
		// The same prefab twice: Spawn makes two enemies, so UpdateKills reports the spawner
		// cleared only after both have died.
		Program.Set(spawner, "enemy_prefabs", new[] { enemy, enemy });
		// On waypoint2; with one spawner, its first SpawnerCleared already equals
		// spawn_points.Length and sends KeyMove to the camera.
		Program.Set(waypoints[1].gameObject.AddComponent<EnemySpawnCaller>(), "spawn_points", new[] { spawner });
		waypoints[2].isCheckpoint = true;
		waypoints[2].pauseOnReach = true;
		waypoints[2].pausePeriod = 1;
		// At z 34, past the last waypoint at z 30.
		GameObject trigger = Make("SymbolTrigger", new Vector3(0, 1, 34));
		trigger.tag = "Symbol Trigger";
		trigger.AddComponent<SpriteRenderer>();
		SymbolTrigger symbolTrigger = trigger.AddComponent<SymbolTrigger>();
		Program.Set(symbolTrigger, "spriteStore", new List<Sprite> { Placeholder<Sprite>("triangle") });
		// Caller and trigger point at each other; with one trigger in the array, the first
		// Continue finds no next trigger and sends KeyMove.
		symbolTrigger.caller = waypoints[3].gameObject.AddComponent<SymbolTriggerCaller>();
		Program.Set(symbolTrigger.caller, "symbol_triggers", new[] { symbolTrigger });

		GameObject fadePanel = Make("FadePanel", Vector3.zero, ui.transform);
		// Clear and disabled until SceneFadeOut.EndScene enables it and fades its alpha up.
		fadePanel.AddComponent<Image>().color = Color.clear;
		fadePanel.GetComponent<Image>().enabled = false;
		fadePanel.AddComponent<SceneFadeOut>();
		GameObject scare = Make("JumpScareImage", Vector3.zero, ui.transform);
		scare.AddComponent<Image>().color = new Color(1, 1, 1, 0);
		JumpscareTrigger scareTrigger = Make("ScareTrigger", new Vector3(0, 1, 15)).AddComponent<JumpscareTrigger>();
		scareTrigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		scareTrigger.jumpscareScript = scare.AddComponent<JumpScare>();
		GameObject lantern = Make("Lantern", new Vector3(0, 1, 6));
		lantern.layer = 11;
		lantern.AddComponent<SphereCollider>();
		lantern.AddComponent<TapAction>();

		// Roots wake in creation order, so the Canvas and every UI child under it wake before the
		// camera's components.
		foreach (GameObject root in roots)
		{
			root.SetActive(true);
		}
	}
}
