/*
 * Delays the inherited trigger animations: a valid tag on enter or exit schedules the enter or
 * exit animation after its own serialized delay, and exit only when exit animations are enabled.
 */
using UnityEngine;

public class DelayedTriggerAnimation : TriggerAnimation
{
	[SerializeField] float on_enter_delay;
	[SerializeField] float on_exit_delay;

	protected override void OnTriggerEnter(Collider col)
	{
		if (!isTagValid (col.gameObject)) 
		{
			return;
		}
		Invoke ("PlayEnterAnimation", on_enter_delay);
	}

	protected override void OnTriggerExit(Collider col)
	{
		if (!isTagValid (col.gameObject)) 
		{
			return;
		}
		if (includeTriggerExitAnimation) 
		{
			Invoke ("PlayExitAnimation", on_exit_delay);
		}
	}
}
