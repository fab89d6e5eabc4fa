/*
 * Sets the idle facing by playing a named animator state and maps the alert and animation-end
 * steps onto base class routines.
 */
using UnityEngine;
using DG.Tweening;

public class TurningEnemyAnimation : EnemyAnimation {
	public void SetPreloadedState (bool is_facing_left) {
		if (is_facing_left) {
			if (my_anim != null) {
				my_anim.Play("idle left");
			}
		} else {
			if (my_anim != null) {
				my_anim.Play("idle right");
			}
		}
	}

	public void DerivedSpawnEnd () {
		SpawnEnd();
	}

	/// <summary>
	/// Only flags the Animator as alerted, and walking starts later in IdleToMoveEnd.
	/// </summary>
	public override void IdleToMoveStart () {
		if (my_anim != null) {
			my_anim.SetBool("is_alerted", true);
		}
	}
	
	public void IdleToMoveEnd () {
		StartWalkAtRandom();
	}

	public void DerivedAttackEnd () {
		AttackEnd();
	}

	public void DerivedFlinchEnd () {
		FlinchEnd();
	}
}
