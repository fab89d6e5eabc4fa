using UnityEngine;
using System.Threading;

public class PlayerHealth : MonoBehaviour {
	[SerializeField]
	private float max_health = 100f;
	private float curr_health;

	private bool is_alive = true;
	[SerializeField]
	private float invulnerable_duration = 0.5f;
	private bool is_invulnerable;

	[SerializeField]
	private float crit_low_percent = 20f; // begin healing on crit low percentage
	[SerializeField]
	private float max_regen_percent = 50f; // stop healing when reached percentage
	[SerializeField]
	private float regen_percent = 5f; // amount of health to heal by every regen_interval
	[SerializeField]
	private float regen_delay = 5f; // measured in sec; 
	[SerializeField]
	private float regen_interval = 5f; // measured in sec;
	private bool is_regen;
	
	[SerializeField]
	private HealthScreen my_health_screen;

	private Semaphore sem;

	/// <summary>
	/// The percent fields are converted to fractions once, so e.g. 20 becomes 0.2; Awake running
	/// twice would shrink them again.
	/// </summary>
	private void Awake () {
		curr_health = max_health;
		crit_low_percent /= 100f;
		max_regen_percent /= 100f;
		regen_percent /= 100f;
		sem = new Semaphore(1, 1);
	}

	public bool IsAlive { get { return is_alive; } }
	public float PercentHealth { get { return curr_health / max_health; } }
	public float InvulnerableDuration { get { return invulnerable_duration; } }

	private void EndInvulnerability () {
		is_invulnerable = false;
	}

	/// <summary>
	/// Adds regen_percent of max health per call, e.g. 0.05 × 100 = 5; stops repeating once health
	/// reaches max_regen_percent, e.g. 50 of 100.
	/// </summary>
	public void Heal () {
		Debug.Log("heal by " + (regen_percent * max_health));
		Modify(regen_percent * max_health);
		if (curr_health / max_health >= max_regen_percent 
			&& IsInvoking("Heal")) {
			Debug.Log("reached limit of " + (max_regen_percent * max_health) + "; stop healing...");
			CancelInvoke("Heal"); // reached limit, stop healing
		}
	}
	
	// amount = positive if healing, negative if damaging
	public void Modify (float in_amt) {
		sem.WaitOne();

		// Damage taken while invulnerable after an earlier hit is ignored.
		if (is_alive && !(in_amt < 0 && is_invulnerable)) {
			// Health is clamped to 0..max_health, so overkill damage or overhealing is discarded.
			curr_health = Mathf.Clamp(curr_health + in_amt, 0, max_health);
			
			if (my_health_screen != null) {
				my_health_screen.UpdateDisplay(curr_health / max_health);
			}
			// assumes in_amt is negative (and therefore the health SHOULD decrease)
			if (in_amt < 0) {
				// Without a health screen, invulnerability is never set.
				if (my_health_screen != null) {
					is_invulnerable = true;
					my_health_screen.TakeDamage();
					Invoke("EndInvulnerability", invulnerable_duration);
				}
				
				// "critical low" before death; start the regen cycle
				if (curr_health / max_health <= crit_low_percent 
					&& !IsInvoking("Heal")) {
						InvokeRepeating("Heal", regen_delay, regen_interval);
				}
			}
			
			// check death
			if (curr_health <= 0) {
				is_alive = false;
				if ( IsInvoking("Heal") ) {
					CancelInvoke("Heal");
				}
			}
		} 
		// else do nothing; player is already dead or invulnerable
		
		sem.Release();
	}
}
