using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A spawn point: spawns its enemy prefabs at its own position and tells its caller once all of
/// them are dead.
/// </summary>
public class EnemySpawner : MonoBehaviour
{
	[SerializeField] GameObject[] enemy_prefabs;
	[SerializeField] bool is_facing_left;
	EnemySpawnCaller my_caller;
	List<EnemyAttack> spawned = new List<EnemyAttack>();
	int kills;

	public void Spawn(EnemySpawnCaller caller)
	{
		my_caller = caller;
		foreach (GameObject prefab in enemy_prefabs)
		{
			GameObject enemy = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
			EnemyAttack attack = enemy.GetComponent<EnemyAttack>();
			attack.SetSpawner(this);
			spawned.Add(attack);
			enemy.GetComponent<EnemyAnimation>().SpawnBegin();
			TurningEnemyAnimation turning = enemy.GetComponent<TurningEnemyAnimation>();
			if (turning != null)
			{
				turning.SetPreloadedState(is_facing_left);
			}
		}
	}

	//from EnemyAttack.DeathEnd
	public void UpdateKills()
	{
		kills++;
		if (kills == spawned.Count)
		{
			my_caller.SpawnerCleared();
		}
	}

	public void KillAll()
	{
		foreach (EnemyAttack attack in spawned)
		{
			if (attack.IsAlive)
			{
				attack.DeathBegin();
			}
		}
	}
}
