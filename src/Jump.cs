/*
 * Raises the object 0.2 units, then tweens it jump_dist units toward the target point over
 * duration seconds with an ease-out curve.
 */
using UnityEngine;
using DG.Tweening;

public class Jump : MonoBehaviour {
	[SerializeField]
	private float jump_dist = 2f;

	[SerializeField]
	private float duration = 1f;
	
	private Vector3 jump_dir;
	private Vector3 end_pos;

	public void StartJump (Vector3 in_end_pos) {
		transform.position += new Vector3(0f, 0.2f, 0f);

		// The direction is taken from the raised position, so the lift does not skew the jump.
		jump_dir = (in_end_pos - transform.position).normalized;
		end_pos = transform.position + jump_dist * jump_dir;
		transform.DOMove(end_pos, duration).SetEase(Ease.OutCirc);
	}
}
