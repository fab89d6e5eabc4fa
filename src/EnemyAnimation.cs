/*
 * Drives an enemy's Animator and AudioSource from animation events and EnemyAttack calls, using
 * components fetched in Awake from the same object. Spawn end activates symbols and starts
 * walking, and attack, flinch and death set Animator bools. One AudioSource is shared: walk loops,
 * while attack and death replace the clip and play once.
 */
using UnityEngine;

public class EnemyAnimation : MonoBehaviour
{
	protected Animator my_anim;
	[SerializeField] protected AudioClip walk_sound;
	[SerializeField] protected AudioClip atk_sound;
	[SerializeField] protected AudioClip die_sound;
	protected AudioSource my_sound_player;
	protected EnemyMovement my_move;
	protected EnemyAttack my_attack;

	protected virtual void Awake()
	{
		my_anim = gameObject.GetComponent<Animator> ();
		my_sound_player = gameObject.GetComponent<AudioSource> ();
		my_move = gameObject.GetComponent<EnemyMovement> ();
		my_attack = gameObject.GetComponent<EnemyAttack> ();
	}

	#region animation_events [$]
	public void SpawnBegin()
	{
		if (my_anim != null) 
		{
			my_anim.Play ("spawn");
		}
	}

	public void SpawnEnd()
	{
		if (my_attack != null) 
		{
			my_attack.SetSymbolsActive ();
		}
		StartWalkAtRandom ();
	}

	public virtual void IdleToMoveStart()
	{
		StartWalkAtRandom ();
	}

	public void StartWalkAtRandom()
	{		
		if (my_move != null && !my_move.IsMoving) 
		{
			my_move.SetDestination ();
		}
		PlayWalkSound ();
		// Layer -1 with a random normalized start time puts enemies' walk cycles out of step. For
		// example, 0.5 starts halfway through.
		my_anim.Play ("walk", -1, Random.Range(0.0f, 1.0f));
	}

	public void AttackBegin()
	{
		if (my_attack.IsAlive)
		{
			PlayAttackSound ();
			if (my_anim != null)
			{
				my_anim.SetBool ("is_attacking", true);
			}
		}
	}

	public void AttackEnd()
	{
		if (my_anim != null && my_attack.IsAlive)
		{
			my_anim.SetBool ("is_attacking", false);
		}
	}

	public void FlinchBegin()
	{
		if (my_anim != null) 
		{
			my_anim.SetBool ("is_flinching", true);
			my_anim.SetBool ("is_attacking", false);
		}
	}

	public void FlinchEnd()
	{
		if (my_anim != null) 
		{
			my_anim.SetBool ("is_flinching", false);
			StartWalkAtRandom ();
			// StartWalkAtRandom already set a destination when idle. This then starts walking if
			// the enemy is still not moving.
			if (my_move != null && !my_move.IsMoving)
			{
				my_move.StartWalking ();
			}
		}
	}

	public void DeathBegin()
	{
		PlayDeathSound ();
		if (my_anim != null) 
		{
			my_anim.SetBool ("is_alive", false);
		}
	}

	public void DisableAllSounds()
	{
		if (my_sound_player != null) 
		{
			my_sound_player.Stop ();
		}
	}
	#endregion

	protected void PlayWalkSound()
	{
		// The clip check keeps an already playing walk loop from restarting.
		if (my_sound_player != null && walk_sound != null && my_sound_player.clip != walk_sound) 
		{
			if (!my_sound_player.loop) 
			{
				my_sound_player.loop = true;
			}
			my_sound_player.clip = walk_sound;
			my_sound_player.Play ();
		}
	}

	protected void PlayAttackSound()
	{
		if (my_sound_player != null && atk_sound != null) 
		{
			// Turning looping off makes the attack clip play once.
			if (my_sound_player.loop) 
			{
				my_sound_player.loop = false;
			}
			my_sound_player.clip = atk_sound;
			my_sound_player.Play ();
		}
	}

	protected void PlayDeathSound()
	{
		if (my_sound_player != null && die_sound != null) 
		{
			if (my_sound_player.loop) 
			{
				my_sound_player.loop = false;
			}
			my_sound_player.clip = die_sound;
			my_sound_player.Play ();
		}
	}
}
