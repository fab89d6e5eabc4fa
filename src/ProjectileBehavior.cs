using UnityEngine;

public class ProjectileBehavior : MonoBehaviour {
	public float speed;
	public float dmg;
	public float distanceFromPlayerToHit;

	private PlayerHealth playerhealth;

	private Transform player;
	private ProjectileSpawner spawner;

	public float Dmg {set { dmg = value; } get {return dmg;}}

	/// <summary>
	/// The camera stands for the player; it must carry PlayerHealth or the hit below throws.
	/// </summary>
	void Start () {
		//Uses camera since the player doesn't move (also why playerhealth is called on camera)
		player = Camera.main.transform;
		playerhealth = Camera.main.GetComponent<PlayerHealth>();

	}
	
	void Update () {
		transform.position = Vector3.MoveTowards(transform.position, player.position, speed *Time.deltaTime);
		// Hits once within distanceFromPlayerToHit; deals dmg once and destroys itself the same
		// frame.
		if(Vector3.Distance(transform.position, player.position) < distanceFromPlayerToHit){

			//send message to PlayerHealth and die
			playerhealth.Modify(-dmg);
			Die();
		}
	}

	public void Die(){
		Destroy(gameObject);
	}

	public void SetSpawner (ProjectileSpawner spawner) {
		this.spawner = spawner;
	}
}
