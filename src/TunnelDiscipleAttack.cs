using UnityEngine;
using DG.Tweening;

public class TunnelDiscipleAttack : EnemyAttack {
	// attack behavior override
	public override void Attack () {
		is_attacking = true;

		if (my_anim != null) {
			my_anim.AttackBegin();
		}

		SetSymbolsInactive();

		if (my_move != null) {
			my_move.AlertBumpedEnemies();
		}
	}

	public void DerivedDeathEnd () {
		DeathEnd();
	}

	// extra parameterless behavior override
	public override void AttackAfterSubsequentDelay () {
		// The IsInvoking check prevents stacking several repeating screams; a zero or negative
		// delay never starts one.
		if (!IsInvoking("ScreamAttack") && subsequent_delay > 0 && player_health.IsAlive) {
			// first damage delay here, subsequent damage delays inherit from this
			InvokeRepeating("ScreamAttack", subsequent_delay, subsequent_delay);
		}
	}

	private void ScreamAttack () {
		if (player_health.IsAlive) {
			DealDamage();
		} else { // player is dead
			StopAttacking();
		}
	}

	public void StopAttacking () {
		if (IsInvoking("ScreamAttack")) {
			// CancelInvoke without a name stops every Invoke on this component, not just
			// ScreamAttack.
			CancelInvoke();
		}
	}
}
