/*
 * The shade lifts 0.2 units, tweens jump_dist units toward the camera, and dies right after it
 * deals damage.
 */
using UnityEngine;
using DG.Tweening;

public class ShadeAttack : EnemyAttack {
	[SerializeField]
	private float jump_dist = 1.5f;

	[SerializeField]
	private float duration = 1f;

	private Vector3 jump_dir;
	private Vector3 end_pos;

	public override void Attack () {
		// Sets the attack flag and the animation itself, without calling base.Attack.
		is_attacking = true;
		if (my_anim != null) {
			my_anim.AttackBegin();
		}
		
		transform.position += new Vector3(0f, 0.2f, 0f);

		jump_dir = (Camera.main.transform.position - transform.position).normalized;
		end_pos = transform.position + jump_dist * jump_dir;
		transform.DOMove(end_pos, duration).SetEase(Ease.OutCirc);
	}

	// pun intended
	public void DerivedDealDamage () {
		DealDamage();
		// Death starts straight after the hit, so each shade attacks once.
		DeathBegin();
	}

	public void DerivedDeathEnd () {
		DeathEnd();
	}
}
