/*
 * Gives every test a fresh scene and the helpers to build it. The constructor clears PlayerPrefs,
 * points the data path at the source tree, registers level 0 as empty and level 1 as Level1.Build,
 * and loads level 0 to empty the scene; because the scene and PlayerPrefs are global, tests run
 * one at a time. Builders make inactive root objects, add components, set their fields by name
 * through Program.Set and activate them last, so Awake and Start see the set fields. Run then
 * advances frames of Program.Delta, and Stroke and Circle make screen-point lists for
 * GestureReader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene with no saved settings; the engine's scene is one.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		PlayerPrefs.DeleteAll();
		EngineHost.DataPath = Program.SrcPath;
		EngineHost.Register(0, () => { });
		EngineHost.Register(1, Level1.Build);
		Application.LoadLevel(0);
	}

	protected static void Run(float seconds)
	{
		// Rounds to whole frames with at least one, so Run(Program.Delta) is exactly one frame and
		// a time under half a frame still runs one.
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Program.Delta)); i++) EngineHost.Frame(Program.Delta);
	}

	/// <summary>A root object starts inactive, so that its fields are set before it wakes.</summary>
	protected static GameObject Obj(string name, float z = 0, string tag = "Untagged", Transform parent = null)
	{
		var g = new GameObject(name) { tag = tag };
		// Children start active and wake with their root, while a root stays inactive until the
		// test activates it.
		g.SetActive(parent != null);
		g.transform.SetParent(parent);
		// Every object starts at y 1, so at first only z separates them.
		g.transform.position = new Vector3(0, 1, z);
		return g;
	}

	protected static T Add<T>(GameObject g, params object[] fields) where T : Component
	{
		T c = g.AddComponent<T>();
		// Fields must come as name, value pairs.
		for (int i = 0; i < fields.Length; i += 2) Program.Set(c, (string)fields[i], fields[i + 1]);
		return c;
	}

	protected static Image Img(float alpha = 0) { return Add<Image>(Obj("image"), "color", new Color(1, 1, 1, alpha)); }

	protected static PlayerHealth Player(params object[] fields)
	{
		GameObject camera = Obj("Main Camera", 0, "MainCamera");
		camera.AddComponent<Camera>();
		// The trigger sphere is what the scenery tests move into trigger volumes.
		camera.AddComponent<SphereCollider>().isTrigger = true;
		var health = Add<PlayerHealth>(camera, fields);
		camera.SetActive(true);
		return health;
	}

	protected static Sprite Sprite(string name) { return new Sprite { name = name }; }

	/// <summary>An enemy prefab with a "circle" symbol, under an inactive holder as a prefab is out of the scene.</summary>
	protected static GameObject Enemy<TAttack, TAnimation>(params object[] attackFields)
		where TAttack : EnemyAttack where TAnimation : EnemyAnimation
	{
		// The Prefabs holder is an inactive root, so the prefab and its beacon never wake; only
		// spawned copies do.
		GameObject beacon = Obj("Beacon", 0, "Untagged", Obj("Prefabs").transform);
		beacon.AddComponent<NavMeshAgent>();
		GameObject enemy = Obj("Enemy", 0, "enemy", beacon.transform.parent);
		enemy.AddComponent<SpriteRenderer>().sprite = Sprite("body");
		Add<SphereCollider>(enemy, "isTrigger", true, "radius", 0.3f);
		enemy.AddComponent<Animator>();
		Add<TAttack>(enemy, attackFields);
		enemy.AddComponent<TAnimation>();
		// Every enemy walks at speed 2 and stops 2 from the player unless a test changes it.
		Add<EnemyMovement>(enemy, "speed", 2f, "normal_dist_from_player", 2f, "beacon_prefab", beacon);
		GameObject symbol = Obj("Symbol", 0, "Untagged", enemy.transform);
		symbol.AddComponent<SpriteRenderer>().sprite = Sprite("circle");
		symbol.AddComponent<SymbolController>();
		return enemy;
	}

	/// <summary>The enemy that a spawn caller's spawner at z spawns.</summary>
	protected static EnemyAttack Spawn<TAttack, TAnimation>(float z, params object[] attackFields)
		where TAttack : EnemyAttack where TAnimation : EnemyAnimation
	{
		return Spawn(Enemy<TAttack, TAnimation>(attackFields), z);
	}

	protected static EnemyAttack Spawn(GameObject prefab, float z, params object[] spawnerFields)
	{
		var spawner = Add<EnemySpawner>(Obj("Spawner", z), spawnerFields);
		Program.Set(spawner, "enemy_prefabs", new[] { prefab });
		var caller = Add<EnemySpawnCaller>(Obj("Caller"), "spawn_points", new[] { spawner });
		spawner.gameObject.SetActive(true);
		caller.gameObject.SetActive(true);
		caller.CallSpawnPoints();
		// The last EnemyAttack found is taken as the one just spawned.
		return Enemies.Last();
	}

	protected static List<Vector2> Stroke(params float[] corners)
	{
		var points = new List<Vector2>();
		for (int i = 0; i + 3 < corners.Length; i += 2)
			for (int s = 0; s < 6; s++)
				points.Add(new Vector2(corners[i] + (corners[i + 2] - corners[i]) * s / 6, corners[i + 1] + (corners[i + 3] - corners[i + 1]) * s / 6));
		// Each segment gets 6 evenly spaced points from its start, and then the final corner is
		// added: Stroke(400, 450, 400, 150) gives y 450, 400, 350, 300, 250, 200 and 150, seven
		// points.
		points.Add(new Vector2(corners[corners.Length - 2], corners[corners.Length - 1]));
		return points;
	}

	protected static List<Vector2> Circle(float x, float y, float r)
	{
		// Twenty-one points at steps of π/10; the last repeats the first, closing the loop.
		return Enumerable.Range(0, 21).Select(i => new Vector2(x + r * (float)Math.Sin(i * Math.PI / 10), y + r * (float)Math.Cos(i * Math.PI / 10))).ToList();
	}

	/// <summary>
	/// Tests add a GestureReader to the camera before using this.
	/// </summary>
	protected static GestureReader Reader { get { return Camera.main.GetComponent<GestureReader>(); } }
	protected static EnemyAttack[] Enemies { get { return UnityEngine.Object.FindObjectsOfType<EnemyAttack>(); } }
}
