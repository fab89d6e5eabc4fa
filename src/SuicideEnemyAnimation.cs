/*
 * Forwards spawn end to the base class and turns attack end into death.
 */
using UnityEngine;
using DG.Tweening;

public class SuicideEnemyAnimation : EnemyAnimation {
	public void DerivedSpawnEnd () {
		SpawnEnd();
	}

	public void DerivedAttackEnd () {
		DeathBegin();
	}
}
