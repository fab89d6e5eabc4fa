/*
 * Exercises the camera rail: CameraWaypoint moving between WaypointParameters objects on key
 * moves, pauses, curves, branches and checkpoints, and the older CameraWaypointOld that stops at
 * every waypoint. Rail builds its own route of waypoints 10 apart and puts the rail on the camera,
 * while the level tests load level 1 and follow its enemy waves. Saved progress is read back from
 * the PlayerPrefs keys "checkpoint waypoint number" and "last cleared level". One test replays a
 * recorded sample through Program.Main and checks its console output.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RailTests : SceneTest
{
	static WaypointParameters[] waypoints;

	/// <summary>A camera on CameraWaypoint, or CameraWaypointOld, and count waypoints 10 apart.</summary>
	static T Rail<T>(int count) where T : MonoBehaviour
	{
		GameObject camera = Player().gameObject;
		// Index 0 stays empty so that waypoints[i] is the i-th waypoint, at z 10·i; 0.2 s moves
		// and turns fit inside the 0.5 s runs the tests use.
		waypoints = new WaypointParameters[count + 1];
		for (int i = 1; i <= count; i++)
		{
			waypoints[i] = Add<WaypointParameters>(Obj("waypoint" + i, 10 * i), "moveTimePeriod", 0.2f, "rotationTimePeriod", 0.2f);
			waypoints[i].gameObject.SetActive(true);
		}
		GameObject panel = Obj("FadePanel");
		Add<Image>(panel, "color", Color.clear);
		panel.AddComponent<SceneFadeOut>();
		panel.SetActive(true);
		return Add<T>(camera, "currentCameraPosition", camera.transform);
	}

	/// <summary>
	/// "waypoint2 10" means the rail is heading for waypoint2 while still at z 10.
	/// </summary>
	static string At(CameraWaypoint rail) { return rail.DestinationObj.name + " " + rail.transform.position.z; }

	[Fact]
	public void ReplayedSampleFromTheReadmePlaysLevelOneToItsEnd()
	{
		var output = new StringWriter();
		System.Console.SetOut(output);
		// Standard input is replaced with the sample's recorded commands.
		System.Console.SetIn(new StringReader(File.ReadAllText(Path.Combine(Program.SrcPath, "../example/sample.txt"))));
		Program.Main();
		// Restores console output so later tests print normally.
		System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		string played = output.ToString();
		Assert.Contains("This object \"Lantern\" was tapped!", played);
		Assert.Contains("[health] 0.95\n", played);
		Assert.Contains("[GUI] circle", played);
		Assert.Contains("Jumpscare event was fired!", played);
		// The triangle ends the level, and level 2 then fails to load because only levels 0 and 1
		// are registered.
		Assert.Contains("[GUI] triangle\nLevel 2 couldn't be loaded", played);
		Assert.Equal(1, PlayerPrefs.GetInt("last cleared level"));
		Assert.False(PlayerPrefs.HasKey("checkpoint waypoint number"));
		Assert.True(GameObject.Find("SymbolTrigger").GetComponent<SymbolTrigger>().hideSymbol, "the last waypoint is reached once");
	}

	[Fact]
	public void CheatKillsTheWaveAndTheCheckpointIsResumedWithTheHopAfterIt()
	{
		Application.LoadLevel(1);
		Run(5.5f);
		Assert.Equal(2, Enemies.Length);
		// Holding X for 0.2 s kills the whole wave; 2.5 s later the rail has moved on and saved
		// checkpoint 4.
		EngineHost.Hold(KeyCode.X);
		Run(0.2f);
		EngineHost.Release(KeyCode.X);
		Assert.Empty(Enemies);
		Run(2.5f);
		Assert.Equal(4, PlayerPrefs.GetInt("checkpoint waypoint number"));
		Application.LoadLevel(1);
		// After the reload, one frame puts the camera at waypoint 3's z of 30, the hop before the
		// checkpoint; it then heads for waypoint4, and the symbol trigger starts shown again.
		Run(Program.Delta);
		Assert.Equal(30, Camera.main.transform.position.z);
		Run(2.5f);
		Assert.Equal("waypoint4", Camera.main.GetComponent<CameraWaypoint>().DestinationObj.name);
		Assert.False(GameObject.Find("SymbolTrigger").GetComponent<SymbolTrigger>().hideSymbol);
	}

	[Fact]
	public void LastDeathOfTheWaveMovesTheCameraOn()
	{
		Application.LoadLevel(1);
		Run(5.5f);
		var rail = Camera.main.GetComponent<CameraWaypoint>();
		// The first death leaves the camera waiting at z 10 for waypoint2; the second, last of the
		// wave, sends it on towards waypoint3.
		Enemies[0].DeathBegin();
		Run(0.5f);
		Assert.Equal("waypoint2 10", At(rail));
		Enemies[0].DeathBegin();
		Run(0.5f);
		Assert.Equal("waypoint3", rail.DestinationObj.name);
	}

	[Fact]
	public void RouteEndClearsTheCheckpointKeepsTheHigherLastClearedAndLoadsTheNextLevel()
	{
		// A saved 5 is higher than this level, so reaching the route's end must not lower it.
		PlayerPrefs.SetInt("last cleared level", 5);
		var rail = Rail<CameraWaypoint>(2);
		waypoints[1].isCheckpoint = true;
		Run(0.5f);
		// Reaching checkpoint waypoint1 saves the number of the waypoint after it, 2.
		Assert.Equal(2, PlayerPrefs.GetInt("checkpoint waypoint number"));
		rail.KeyMove();
		Run(0.5f);
		rail.KeyMove();
		Run(0.5f);
		Assert.False(PlayerPrefs.HasKey("checkpoint waypoint number"));
		Assert.Equal(5, PlayerPrefs.GetInt("last cleared level"));
		// Level 0 stays loaded through the fade; a second later the next level, 1, is loaded.
		Assert.Equal(0, Application.loadedLevel);
		Run(1);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void BranchTargetGoesOnAtTheNumberAfterIt()
	{
		var rail = Rail<CameraWaypoint>(4);
		waypoints[1].isABranchPoint = true;
		waypoints[1].pathA = waypoints[2].gameObject;
		waypoints[1].pathB = waypoints[3].gameObject;
		Run(0.5f);
		// With pathB chosen, Space at the branch takes the camera to waypoint3 at 30, and the next
		// key move goes on to waypoint4, the number after the branch target.
		rail.setPathB();
		EngineHost.Hold(KeyCode.Space);
		Run(Program.Delta);
		EngineHost.Release(KeyCode.Space);
		Run(0.5f);
		Assert.Equal("waypoint3 30", At(rail));
		rail.KeyMove();
		Run(0.5f);
		Assert.Equal("waypoint4 40", At(rail));
	}

	[Fact]
	public void CurvePointsJoinOneHopAndAPauseStartsTheNextAndTrailingOnesStartNoWaveAgain()
	{
		var rail = Rail<CameraWaypoint>(5);
		// Waypoint 5 is a trailing curve point, waypoint 2 a curve point set 5 to the side, and
		// waypoint 3 pauses for 0.5 s.
		waypoints[5].isACurvePoint = true;
		EnemySpawner spawner = Add<EnemySpawner>(Obj("Spawner", 45), "enemy_prefabs", new[] { Enemy<EnemyAttack, EnemyAnimation>() });
		spawner.gameObject.SetActive(true);
		Add<EnemySpawnCaller>(waypoints[4].gameObject, "spawn_points", new[] { spawner });
		waypoints[2].isACurvePoint = true;
		waypoints[2].transform.position = new Vector3(5, 1, 20);
		waypoints[3].pauseOnReach = true;
		waypoints[3].pausePeriod = 0.5f;
		Run(0.5f);
		rail.KeyMove();
		Run(0.1f);
		// Curve point 2 is folded into a single hop: 0.1 s in, the destination is already
		// waypoint3 and the camera has swung past x 0.5 towards the offset point.
		Assert.Equal("waypoint3", rail.DestinationObj.name);
		Assert.True(rail.transform.position.x > 0.5f);
		Run(0.2f);
		Assert.Equal(30, rail.transform.position.z);
		Run(1);
		// After the pause the camera moves on by itself to waypoint4 at 40, starting the wave of
		// the spawner at z 45.
		Assert.Equal("waypoint4 40", At(rail));
		rail.KeyMove();
		Run(0.5f);
		// Going on to the trailing curve point does not start that wave a second time, so only one
		// enemy exists.
		Assert.Single(Enemies);
	}

	[Fact]
	public void OldRailStopsAtEachWaypointStartingItsWaveAndItsPause()
	{
		var rail = Rail<CameraWaypointOld>(3);
		for (int i = 2; i <= 3; i++)
		{
			// Spawners at z 25 and 35 belong to waypoints 2 and 3.
			EnemySpawner spawner = Add<EnemySpawner>(Obj("Spawner", 10 * i + 5), "enemy_prefabs", new[] { Enemy<EnemyAttack, EnemyAnimation>() });
			spawner.gameObject.SetActive(true);
			Add<EnemySpawnCaller>(waypoints[i].gameObject, "spawn_points", new[] { spawner });
		}
		waypoints[2].pauseOnReach = true;
		waypoints[2].pausePeriod = 0.5f;
		Run(0.5f);
		Assert.Equal(10, rail.transform.position.z);
		rail.KeyMove();
		Run(0.4f);
		// The rail stops at 20 and spawns that wave; after the 0.5 s pause it goes on to 30 and
		// spawns a second enemy.
		Assert.Equal(20, rail.transform.position.z);
		Assert.Single(Enemies);
		Run(1);
		Assert.Equal(30, rail.transform.position.z);
		Assert.Equal(2, Enemies.Length);
		Enemies[1].DeathBegin();
		Run(1);
		Assert.Single(Enemies);
	}

	[Fact]
	public void SymbolSequencePromptsEachTriggerInTurnThenMovesOn()
	{
		var rail = Rail<CameraWaypoint>(2);
		var triggers = new SymbolTrigger[3];
		for (int i = 0; i < 3; i++)
		{
			// Three triggers at z 15, the first two showing a zigzag and the last a line, all
			// reporting to the caller on waypoint1.
			GameObject g = Obj("Trigger", 15, "Symbol Trigger");
			g.AddComponent<SpriteRenderer>();
			triggers[i] = Add<SymbolTrigger>(g, "spriteStore", new System.Collections.Generic.List<Sprite> { Sprite(i < 2 ? "zigzag" : "line") });
		}
		var caller = Add<SymbolTriggerCaller>(waypoints[1].gameObject, "symbol_triggers", triggers);
		foreach (SymbolTrigger t in triggers)
		{
			t.caller = caller;
			t.gameObject.SetActive(true);
		}
		rail.gameObject.AddComponent<GestureReader>();
		Run(0.5f);
		// Only the first shows its symbol; each correct drawing hides the current trigger and
		// prompts the next, and the last one presses the rail.
		Assert.False(triggers[0].hideSymbol);
		Assert.True(triggers[1].hideSymbol);
		Reader.readGesture(Stroke(250, 400, 350, 200, 450, 400, 550, 200));
		Assert.True(triggers[0].hideSymbol);
		Assert.False(triggers[1].hideSymbol);
		Reader.readGesture(Stroke(250, 400, 350, 200, 450, 400, 550, 200));
		Assert.True(triggers[1].hideSymbol);
		Assert.False(triggers[2].hideSymbol);
		Assert.False(rail.IsPressed);
		Reader.readGesture(Stroke(400, 450, 400, 150));
		Assert.True(rail.IsPressed);
	}
}
