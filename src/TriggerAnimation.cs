using UnityEngine;

/// <summary>
/// Plays its Animator's "isTriggered" on when an object with one of its tags enters, and off when it
/// leaves if includeTriggerExitAnimation is set.
/// </summary>
public class TriggerAnimation : MonoBehaviour
{
	[SerializeField] protected bool includeTriggerExitAnimation;
	[SerializeField] string[] valid_tags;

	protected bool isTagValid(GameObject obj)
	{
		foreach (string valid_tag in valid_tags)
		{
			if (obj.CompareTag(valid_tag))
			{
				return true;
			}
		}
		return false;
	}

	protected void PlayEnterAnimation()
	{
		GetComponent<Animator>().SetBool("isTriggered", true);
	}

	protected void PlayExitAnimation()
	{
		GetComponent<Animator>().SetBool("isTriggered", false);
	}

	protected virtual void OnTriggerEnter(Collider col)
	{
		if (isTagValid(col.gameObject))
		{
			PlayEnterAnimation();
		}
	}

	protected virtual void OnTriggerExit(Collider col)
	{
		if (includeTriggerExitAnimation && isTagValid(col.gameObject))
		{
			PlayExitAnimation();
		}
	}
}
