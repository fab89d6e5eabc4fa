/*
 * Spawns a projectile at this enemy's position and rotation and gives it the inherited attack
 * value as damage.
 */
using UnityEngine;
using DG.Tweening;

public class FemalePaperdollAttack : EnemyAttack {
	[SerializeField]
	private GameObject projectile;

	public void SpawnProjectile () {
		GameObject c = Instantiate(projectile, transform.position, transform.rotation) as GameObject;
		c.GetComponent<ProjectileBehavior>().Dmg = attack;
	}

	public void DerivedDeathEnd () {
		DeathEnd();
	}
}
