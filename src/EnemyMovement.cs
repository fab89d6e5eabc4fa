using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Threading;

/// <summary>
/// Moves an enemy by letting a hidden NavMeshAgent "beacon" walk the path and copying its position
/// each frame; the enemy itself never holds an agent.
/// </summary>
public class EnemyMovement : MonoBehaviour {
	[SerializeField]
	private float radius;
	[SerializeField]
	private float speed;
	[SerializeField]
	private float acceleration;
	[SerializeField]
	private float height;
	[SerializeField]
	private float normal_dist_from_player;

	private Vector3 dest_pos; // destination position destined by class public function
	
	private Vector3 other_to_self;
	private Vector3 perpend_dist;
	private Vector3 dist_frm_player;

	[SerializeField]
	private GameObject beacon_prefab;
	private GameObject beacon;
	private List<GameObject> bumped_enemies;

	[SerializeField]
	private float knockback = 1f;

	private bool is_moving;

	private Semaphore sem;
	private EnemyAttack my_attack;

	private void Awake () {
		beacon = Instantiate(beacon_prefab, transform.position, transform.rotation) as GameObject;
		beacon.GetComponent<NavMeshAgent>().radius = radius;
		beacon.GetComponent<NavMeshAgent>().speed = speed;
		beacon.GetComponent<NavMeshAgent>().acceleration = acceleration;
		beacon.GetComponent<NavMeshAgent>().height = height;
		beacon.GetComponent<NavMeshAgent>().baseOffset = 0.5f * height;
		// The agent stays disabled until StartWalking, so the beacon does not path on its own
		// right after spawning.
		beacon.GetComponent<NavMeshAgent>().enabled = false;
		
		bumped_enemies = new List<GameObject>();

		// Trigger callbacks run on the main thread, so this one-slot semaphore only guards against
		// re-entry; a second WaitOne on the same thread would block forever.
		sem = new Semaphore(1, 1);

		my_attack = this.gameObject.GetComponent<EnemyAttack>();
	}

	public void SetDestination () {
		// Random.Range with ints excludes the upper bound, so the offset is -0.65, 0 or +0.65
		// units along the camera's right: left, centre or right of the player.
		dest_pos = Camera.main.transform.position 
			+ 0.65f * Random.Range(-1, 2) * Camera.main.transform.right;

		StartWalking();
	}

	public void StartWalking () {
		beacon.GetComponent<NavMeshAgent>().enabled = true;
		beacon.GetComponent<NavMeshAgent>().destination = dest_pos;
		
		// The beacon is snapped back to the enemy's current pose because it may have been left
		// behind by knockback or jumps since it last moved.
		beacon.transform.position = transform.position;
		beacon.transform.rotation = transform.rotation;

		is_moving = true;
	}

	public void StopWalking () {
		beacon.GetComponent<NavMeshAgent>().enabled = false;
		is_moving = false;
	}

	public bool IsMoving { get { return is_moving; } }
	
	public void PushBack () {
		// Translates along this enemy's own forward, in world space, by knockback units; the
		// beacon is not moved, so StartWalking later resyncs it.
		transform.Translate(knockback * transform.forward, Space.World);
	}
	
	private void OnTriggerEnter (Collider other) {
		sem.WaitOne();

		// Only alerted enemies react to bumps; the EnemyAttack null check keeps tagged objects
		// without that component from throwing below.
		if (gameObject.GetComponent<EnemyAttack>().IsAlerted && 
			other.CompareTag("enemy") && 
			other.GetComponent<EnemyAttack>() != null) {
			if (other.GetComponent<EnemyAttack>().IsAlerted) {
				bumped_enemies.Add(other.gameObject);
			}

			// stop walking if bumped into an enemy while moving, not attacking, and the other enemy is in front
			if (is_moving && !gameObject.GetComponent<EnemyAttack>().IsAttacking) {
				other_to_self = transform.position - other.transform.position;
				// A positive dot means this enemy is farther from the player along the view
				// direction than the other, i.e. the other one stands in front of it.
				if (Vector3.Dot(Camera.main.transform.forward, other_to_self) > 0) {
					StopWalking();
				}
			}
		}

		sem.Release();
	}

	private void OnTriggerExit (Collider other) {
		sem.WaitOne();

		if (other.CompareTag("enemy")) {
			foreach (GameObject enemy in bumped_enemies) {
				if (enemy == other.gameObject) {
					// Removing inside foreach is allowed only because the loop breaks immediately
					// after; continuing to iterate would throw.
					bumped_enemies.Remove(enemy);
					break;
					// this compare logic checks the same reference in memory (to the GameObject)
					// so it also works with more than one object of the same name
				}
			}

			// if an enemy bumped into this agent and has moved on, restart walking
			// unless this agent is attacking or not alerted
			if (!is_moving && 
				!gameObject.GetComponent<EnemyAttack>().IsAttacking && gameObject.GetComponent<EnemyAttack>().IsAlerted) {
				StartWalking();
			}
		}
			
		sem.Release();
	}

	/// <summary>
	/// Called when this enemy starts attacking so enemies queued behind it resume walking.
	/// </summary>
	public void AlertBumpedEnemies () {
		// move bumped enemies if they are not attacking, alerted and not moving
		if (bumped_enemies != null && bumped_enemies.Count > 0) {
			foreach (GameObject enemy in bumped_enemies) {
				if (enemy != null && 
					enemy.activeSelf &&
					!enemy.GetComponent<EnemyAttack>().IsAttacking &&
					!enemy.GetComponent<EnemyMovement>().IsMoving &&
					enemy.GetComponent<EnemyAttack>().IsAlerted) {
					// enemy isn't moving and idle so alert it to start walking around now
					enemy.GetComponent<EnemyMovement>().StartWalking();
				}
			}
		}
	}

	private void Update () {
		if (is_moving) {
			// Movement happens on the beacon; the enemy only mirrors its position, so stopping the
			// agent freezes the enemy too.
			transform.position = beacon.transform.position;

			dist_frm_player = transform.position - Camera.main.transform.position;
			perpend_dist = Vector3.Project(dist_frm_player, Camera.main.transform.forward);

			// Both the depth along the view and the straight-line distance must be within range,
			// so an enemy offset sideways still has to close in fully before stopping.
			if (perpend_dist.magnitude <= normal_dist_from_player && 
				dist_frm_player.magnitude <= normal_dist_from_player) {
				StopWalking();

				// this reference may be null if the gameobject was destroyed, but if the gameobject is disabled
				// this will still point to a reference...
				if (my_attack != null && !my_attack.IsAttacking) {
					my_attack.AttackAfterInitDelay();
				}
			}
		}
	}
}
