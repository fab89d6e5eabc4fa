using UnityEngine;

/// <summary>
/// A symbol shown on an enemy or a projectile. Drawing it hides it; an enemy flinches while another
/// of its symbols still shows and dies once none does, and a projectile is destroyed.
/// </summary>
public class SymbolController : MonoBehaviour
{
	[HideInInspector]
	public string symbolName;

	void OnEnable()
	{
		// The name of the sprite shown, as in SymbolTrigger.
		symbolName = GetComponent<SpriteRenderer>().sprite.name;
	}

	public void hitSymbol(string symbol)
	{
		gameObject.SetActive(false);
		Transform owner = transform.parent;
		EnemyAttack enemy = owner.GetComponent<EnemyAttack>();
		if (enemy != null)
		{
			if (owner.GetComponentInChildren<SymbolController>() != null)
			{
				enemy.Flinch();
			}
			else
			{
				enemy.DeathBegin();
			}
		}
		ProjectileBehavior projectile = owner.GetComponent<ProjectileBehavior>();
		if (projectile != null)
		{
			projectile.Die();
		}
	}
}
