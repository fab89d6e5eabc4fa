/*
 * A tunnel disciple that attacks as soon as it would start moving, then travels to the camera and
 * hands its attack to the shared UI script.
 */
using UnityEngine;
using DG.Tweening;

public class TunnelDiscipleAnimation : EnemyAnimation {
	private TunnelDiscipleUI ui_script;

	// jump up
	[SerializeField]
	private float punch = 1f;

	// sinking into ground
	[SerializeField]
	private float zigzag_duration = 2f;
	[SerializeField]
	private float elasticity = 1f;
	[SerializeField]
	private int vibrato = 2;

	protected override void Awake () {
		base.Awake();
		ui_script = GameObject.FindWithTag("tunnel disciple ui").GetComponent<TunnelDiscipleUI>();
	}

	public override void IdleToMoveStart () {
		// activates jump up, attack early!
		if (my_attack != null) {
			my_attack.AttackAfterInitDelay();
		}
	}

	public void SinkIntoGroundEnd () {
		if (my_anim != null) {
			my_anim.SetBool("is_moving", true);
		}
		
		Sequence s = DOTween.Sequence();
		// Moves straight to the camera's position over zigzag_duration seconds, and the callback
		// runs only after it arrives.
		s.Append(transform.DOMove(Camera.main.transform.position, zigzag_duration));
		s.AppendCallback(
            delegate() {
            	CallUIScript();
            }
        );
	}

	private void CallUIScript () {
		if (my_anim != null) {
			// The Animator is switched off before the UI script takes over.
			my_anim.enabled = false;
		}
		
		if (ui_script != null) {
			// The cast gives null if my_attack is not a TunnelDiscipleAttack.
			ui_script.MyAttack = my_attack as TunnelDiscipleAttack;
			ui_script.JumpUpBegin();
		}
	}
}
