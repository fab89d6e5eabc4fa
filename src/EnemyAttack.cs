using UnityEngine;
using System.Collections.Generic;

//manages attack logic, path logic is managed by EnemyMovement
public class EnemyAttack : MonoBehaviour
{
	protected bool is_alive;
	protected bool is_attacking;
	protected bool is_symbol_active;
	protected bool is_alerted;
	//Damage value to player health
	[SerializeField] protected float attack = 5.0f;
	[SerializeField] protected float init_delay = 0.0f;
	[SerializeField] protected float subsequent_delay = 3.0f;
	protected PlayerHealth player_health;
	protected EnemySpawner my_spawner;
	protected EnemyMovement my_move;
	protected EnemyAnimation my_anim;
	protected List<GameObject> symbolContainerList;
	Transform mainCamera;                       // A reference to the main camera in the scenes transform
	Transform _transform; //for cheaper use in Update()

	//accessors
	public bool IsAlive
	{
		get{ return is_alive; }
		set{ is_alive = value; }
	}

	public bool IsAttacking
	{
		get{ return is_attacking; }
	}

	public bool IsSymbolActive
	{
		get{ return is_symbol_active; }
	}

	public bool IsAlerted
	{
		get{ return is_alerted; }
	}

	void Awake()
	{
		mainCamera = Camera.main.transform;
		_transform = transform;
		is_alive = true;
		is_attacking = false;
		is_symbol_active = false;
		// Attack reads player_health without a null check and throws when no MainCamera with
		// PlayerHealth exists.
		player_health = (GameObject.FindWithTag ("MainCamera") == null) ? null :
			GameObject.FindWithTag ("MainCamera").GetComponent<PlayerHealth> ();
		my_move = gameObject.GetComponent<EnemyMovement> ();
		my_anim = gameObject.GetComponent<EnemyAnimation> ();
		//container list in the gameobject for every child symbols
		symbolContainerList = new List<GameObject>();
		//Cache all children's references
		for (int i = 0; i < transform.childCount; i++)
		{
			symbolContainerList.Add (transform.GetChild (i).gameObject);
		}
		//Set all his children to inactive / false on wake
		SetSymbolsInactive();
	}

	//loop through all children and set their active state to false
	public void SetSymbolsInactive () 
	{
		foreach (GameObject symbol in symbolContainerList)
		{
			symbol.SetActive (false);
		}
		is_symbol_active = false;
	}

	public void SetSymbolsActive()
	{
		foreach (GameObject symbol in symbolContainerList)
		{
			symbol.SetActive (true);
		}
		is_symbol_active = true;
		// Alerted stays true after the symbols are hidden again.
		is_alerted = true;
	}

	#region spawner_ref_and_method [%]
	//from parent spawner, tell the enemy which the spawner is
	public void SetSpawner(EnemySpawner in_spawner_ref)
	{
		my_spawner = in_spawner_ref;
	}
	#endregion

	#region attack_start_and_damage [$]
	public void AttackAfterInitDelay()
	{
		Invoke ("Attack", init_delay);
	}

	public virtual void AttackAfterSubsequentDelay()
	{
		Invoke ("Attack", subsequent_delay);
	}

	/// <summary>
	/// Each attack schedules the next after subsequent_delay for as long as both this enemy and the
	/// player live.
	/// </summary>
	public virtual void Attack()
	{
		is_attacking = true;
		if (my_anim != null && player_health.IsAlive) 
		{
			my_anim.AttackBegin ();
		}
		if (is_alive && player_health.IsAlive && is_attacking) 
		{
			AttackAfterSubsequentDelay ();
		}
		else
		{
			is_attacking = false;
		}
	}

	public void DealDamage()
	{
		if (player_health != null) 
		{
			//negative
			player_health.Modify (-attack);
		}
	}
	#endregion

	#region opposite_effect_when_hit [$]
	public void Flinch()
	{
		// CancelInvoke with no name also cancels any other pending invoke on this component,
		// including DeathEnd.
		if (IsInvoking ("Attack"))
		{
			CancelInvoke ();
			is_attacking = false;
		}
		if (my_move != null) 
		{
			if (my_move.IsMoving) 
			{
				my_move.StopWalking ();
			}
			//step back for a little
			my_move.PushBack ();
		}
		if (my_anim != null)
		{
			my_anim.FlinchBegin ();
		}
	}
	#endregion

	#region enemy_death [$]
	public void DeathBegin()
	{
		is_alive = false;
		if (my_anim != null) 
		{
			my_anim.DeathBegin ();
		}
		// When walking it only stops the walk; DeathEnd then has to come from elsewhere, otherwise
		// it follows after 0.1 s.
		if (my_move != null && my_move.IsMoving)
		{
			my_move.StopWalking ();
		}
		else
		{
			Invoke ("DeathEnd", 0.1f);
		}
	}

	public void DeathEnd()
	{
		if (my_move != null)
		{
			my_move.AlertBumpedEnemies ();
		}
		if(my_anim != null)
		{
			my_anim.DisableAllSounds ();
		}
		// The spawner must be set through SetSpawner before death, or this throws.
		my_spawner.UpdateKills ();
		gameObject.SetActive (false);
	}
	#endregion

	void Update()
	{
		// While dead the facing is left alone.
		if (is_alive && _transform.forward != mainCamera.forward) 
		{
			_transform.forward = mainCamera.forward;
		}
	}
}
