/// <summary>
/// Exposes inherited EnemyAttack steps as public calls: damage followed by death start, and death
/// end.
/// </summary>
public class BurntPaperdollAttack : EnemyAttack
{
	public void DerivedDealDamage()
	{
		DealDamage ();
		DeathBegin ();
	}

	public void DerivedDeathEnd()
	{
		DeathEnd ();
	}
}
