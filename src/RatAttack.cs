/*
 * Lunges the rat toward the camera when it attacks, then returns it to its start point once damage
 * is dealt.
 */
using UnityEngine;
using DG.Tweening;

public class RatAttack : EnemyAttack {
	[SerializeField]
	private float jump_dist = 1.5f;

	private Vector3 jump_dir;
	private Vector3 start_pos;
	private Vector3 end_pos;

	public override void Attack () {
		base.Attack();

		jump_dir = (Camera.main.transform.position - transform.position).normalized;
		// start_pos is kept for the return tween; with jump_dist 1.5 the rat moves 1.5 units in
		// 0.25 s.
		start_pos = transform.position;
		end_pos = start_pos + jump_dist * jump_dir;
		transform.DOMove(end_pos, 0.25f).SetEase(Ease.OutCirc);
	}

	// pun intended
	public void DerivedDealDamage () {
		DealDamage();
		transform.DOMove(start_pos, 0.34f).SetEase(Ease.InOutExpo);
	}

	public void DerivedDeathEnd () {
		DeathEnd();
	}
}
