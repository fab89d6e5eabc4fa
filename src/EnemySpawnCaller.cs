using UnityEngine;

/// <summary>
/// On a waypoint: starts its spawners' wave when the camera arrives, and moves the camera on once
/// every enemy they spawned is dead.
/// </summary>
public class EnemySpawnCaller : MonoBehaviour
{
	[SerializeField] EnemySpawner[] spawn_points;
	int cleared_spawners;

	public void CallSpawnPoints()
	{
		cleared_spawners = 0;
		foreach (EnemySpawner spawner in spawn_points)
		{
			spawner.Spawn(this);
		}
	}

	//from a spawner whose enemies are all dead
	public void SpawnerCleared()
	{
		cleared_spawners++;
		if (cleared_spawners == spawn_points.Length)
		{
			Camera.main.SendMessage("KeyMove");
		}
	}

	public void KillAll()
	{
		foreach (EnemySpawner spawner in spawn_points)
		{
			spawner.KillAll();
		}
	}
}
