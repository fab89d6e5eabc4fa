/*
 * Drives enemy components through spawning, walking, attacking, being hit by drawn symbols and
 * dying, one real frame step at a time. Each test builds a camera carrying PlayerHealth, spawns an
 * enemy from a prefab through a spawner and a caller, then alternates Run with checks on animator
 * parameters, position and player health. The test sends animation-event names itself with
 * SendMessage, in the order the game expects them, such as SpawnEnd before any symbol can be hit.
 * Drawn gestures reach the enemy through the GestureReader on the camera.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : SceneTest
{
	/// <summary>
	/// The camera sits at (0, 1, 0) and every built object at (0, 1, z), so before anything moves
	/// this is just the object's z.
	/// </summary>
	static float Distance(Component c) { return Vector3.Distance(c.transform.position, Camera.main.transform.position); }

	[Fact]
	public void EnemyWalksUntilNormalDistanceThenAttacksAtIntervals()
	{
		var player = Player();
		// Enemy gives speed 2 and normal_dist_from_player 2, so walking from z 10 to about 2 units
		// away covers 8 units, about 4 s.
		var enemy = Spawn<EnemyAttack, EnemyAnimation>(10, "init_delay", 0.5f);
		var animator = enemy.GetComponent<Animator>();
		Assert.Equal("spawn", animator.state);
		Assert.False(enemy.IsSymbolActive);
		// Until SpawnEnd the enemy shows no symbol, so it cannot be hit while it is still
		// spawning.
		enemy.SendMessage("SpawnEnd");
		Assert.True(enemy.IsSymbolActive);
		Run(4.5f);
		Assert.False(enemy.GetComponent<EnemyMovement>().IsMoving);
		// The range allows for the last frame's step stopping a little short of, or past, exactly
		// 2.
		Assert.InRange(Distance(enemy), 1.8f, 2.1f);
		Assert.False(enemy.IsAttacking);
		// At 4.5 s it has stopped but not attacked; by 5 s the first attack has begun, which is
		// where the 0.5 s init_delay falls.
		Run(0.5f);
		Assert.True(animator.GetBool("is_attacking"));
		enemy.SendMessage("DealDamage");
		enemy.SendMessage("AttackEnd");
		// One dealt hit takes the player from full health to 0.95; the third argument compares to
		// three decimals.
		Assert.Equal(0.95f, player.PercentHealth, 3);
		Assert.False(animator.GetBool("is_attacking"));
		// After AttackEnd, another attack starts within 3 s.
		Run(3);
		Assert.True(animator.GetBool("is_attacking"));
	}

	[Fact]
	public void AlertedEnemyBumpingOneInFrontStopsAndStartsAgainWhenItHasGone()
	{
		Player();
		// Front at z 4 and back at z 8, each with a 0.3-radius trigger sphere, so the back one can
		// come no closer than about 4.6.
		var front = Spawn<EnemyAttack, EnemyAnimation>(4);
		var back = Spawn<EnemyAttack, EnemyAnimation>(8);
		front.SetSymbolsActive();
		back.SetSymbolsActive();
		var walker = back.GetComponent<EnemyMovement>();
		// Program.Set writes the field by name, here aiming the back enemy straight at the camera
		// so its path runs through the front one.
		Program.Set(walker, "dest_pos", Camera.main.transform.position);
		walker.StartWalking();
		Run(2.5f);
		Assert.False(walker.IsMoving);
		// It stopped against the front enemy, not at its normal distance of 2 from the camera at z
		// 0.
		Assert.InRange(back.transform.position.z, 4.3f, 4.8f);
		// Moving the front enemy 5 units sideways clears the path; a 0.1 s step is enough for the
		// back one to walk again.
		front.transform.position = new Vector3(5, 1, 4);
		Run(0.1f);
		Assert.True(walker.IsMoving);
	}

	[Fact]
	public void HitSymbolMakesTheEnemyFlinchWhileAnotherShowsAndDieWhenNoneDoes()
	{
		Player().gameObject.AddComponent<GestureReader>();
		GameObject prefab = Enemy<EnemyAttack, EnemyAnimation>();
		// Adds a "line" symbol beside the "circle" that Enemy already gives the prefab, so the
		// enemy shows two.
		GameObject second = Obj("Symbol", 0, "Untagged", prefab.transform);
		second.AddComponent<SpriteRenderer>().sprite = Sprite("line");
		second.AddComponent<SymbolController>();
		EnemyAttack enemy = Spawn(prefab, 6);
		enemy.SendMessage("SpawnEnd");
		Run(0.1f);
		// The circle matches one symbol; the enemy survives because the line still shows, and it
		// flinches and stops walking.
		Reader.readGesture(Circle(400, 300, 80));
		Assert.True(enemy.IsAlive);
		Assert.True(enemy.GetComponent<Animator>().GetBool("is_flinching"));
		Assert.False(enemy.GetComponent<EnemyMovement>().IsMoving);
		// A vertical stroke from y 450 to 150 reads as "line", the last symbol left, so the enemy
		// dies and is deactivated within 0.2 s.
		Reader.readGesture(Stroke(400, 450, 400, 150));
		Assert.False(enemy.IsAlive);
		Run(0.2f);
		Assert.False(enemy.gameObject.activeSelf);
	}

	[Fact]
	public void RatLungesDealsDamageAndPullsBack()
	{
		var player = Player();
		var rat = Spawn<RatAttack, EnemyAnimation>(4);
		rat.Attack();
		Run(0.3f);
		// From z 4 the rat lunges to 2.5 within 0.3 s and is back at 4 a further 0.4 s later.
		Assert.Equal(2.5f, rat.transform.position.z, 2);
		rat.SendMessage("DerivedDealDamage");
		Run(0.4f);
		Assert.Equal(4, rat.transform.position.z, 2);
		Assert.Equal(0.95f, player.PercentHealth, 3);
	}

	[Fact]
	public void ShadeLeapsDealsDamageAndDies()
	{
		var player = Player();
		var shade = Spawn<ShadeAttack, EnemyAnimation>(4);
		shade.Attack();
		Run(1.1f);
		// The shade ends 2.5 from the camera after 1.1 s; DerivedDealDamage both hurts the player
		// and kills the shade.
		Assert.Equal(2.5f, Distance(shade), 2);
		shade.SendMessage("DerivedDealDamage");
		Assert.False(shade.IsAlive);
		Assert.Equal(0.95f, player.PercentHealth, 3);
	}

	[Fact]
	public void BurntPaperdollDealsDamageAndDies()
	{
		var player = Player();
		var doll = Spawn<BurntPaperdollAttack, EnemyAnimation>(4);
		// No attack call is needed: DerivedDealDamage alone hurts the player and removes the doll
		// within 0.2 s.
		doll.SendMessage("DerivedDealDamage");
		Assert.Equal(0.95f, player.PercentHealth, 3);
		Run(0.2f);
		Assert.False(doll.gameObject.activeSelf);
	}

	[Fact]
	public void FemalePaperdollProjectileFliesAtThePlayerAndItsSymbolDestroysIt()
	{
		var player = Player();
		player.gameObject.AddComponent<GestureReader>();
		// The projectile prefab hangs under the inactive Prefabs holder, so it is not live itself;
		// the "projectile" tag is how the test counts live copies.
		GameObject projectile = Obj("Projectile", 0, "projectile", Enemy<EnemyAttack, EnemyAnimation>().transform.parent);
		projectile.AddComponent<SpriteRenderer>();
		// Speed 4 from z 6 with a hit distance of 0.5 leaves 5.5 units to cover, about 1.4 s,
		// inside the 2 s run below.
		Add<ProjectileBehavior>(projectile, "speed", 4f, "distanceFromPlayerToHit", 0.5f);
		Obj("Symbol", 0, "Untagged", projectile.transform).AddComponent<SpriteRenderer>().sprite = Sprite("zigzag");
		projectile.transform.GetChild(0).gameObject.AddComponent<SymbolController>();
		var doll = Spawn<FemalePaperdollAttack, EnemyAnimation>(6, "projectile", projectile, "attack", 10f);
		doll.SendMessage("SpawnProjectile");
		Run(0.1f);
		Assert.Single(GameObject.FindGameObjectsWithTag("projectile"));
		// The four-corner zigzag matches the projectile's zigzag symbol and destroys it before it
		// reaches the player, so health stays at 1.
		Reader.readGesture(Stroke(250, 400, 350, 200, 450, 400, 550, 200));
		Assert.Empty(GameObject.FindGameObjectsWithTag("projectile"));
		Assert.Equal(1, player.PercentHealth);
		doll.SendMessage("SpawnProjectile");
		Run(2);
		Assert.Empty(GameObject.FindGameObjectsWithTag("projectile"));
		// A projectile nobody draws reaches the player and costs 0.1, twice a melee hit.
		Assert.Equal(0.9f, player.PercentHealth, 3);
	}

	[Fact]
	public void SuicideEnemyDiesWhenItsAttackEnds()
	{
		Player();
		var enemy = Spawn<EnemyAttack, SuicideEnemyAnimation>(4);
		// This animation uses the Derived event names; its attack end clears the animator's
		// is_alive while IsAlive still reads true.
		enemy.SendMessage("DerivedSpawnEnd");
		Assert.True(enemy.IsSymbolActive);
		enemy.SendMessage("DerivedAttackEnd");
		Assert.False(enemy.GetComponent<Animator>().GetBool("is_alive"));
		Assert.True(enemy.IsAlive);
	}

	[Fact]
	public void TurningEnemyIdlesToItsSideUntilAlerted()
	{
		Player();
		// "is_facing_left" is set on the spawner, not on the attack, and puts the enemy in its
		// left idle state.
		EnemyAttack enemy = Spawn(Enemy<EnemyAttack, TurningEnemyAnimation>(), 6, "is_facing_left", true);
		var animator = enemy.GetComponent<Animator>();
		Assert.Equal("idle left", animator.state);
		// IdleToMoveStart only alerts the enemy; walking begins on IdleToMoveEnd, so it stands
		// still between the two events.
		enemy.SendMessage("IdleToMoveStart");
		Assert.True(animator.GetBool("is_alerted"));
		Assert.False(enemy.GetComponent<EnemyMovement>().IsMoving);
		enemy.SendMessage("IdleToMoveEnd");
		Assert.Equal("walk", animator.state);
		Assert.True(enemy.GetComponent<EnemyMovement>().IsMoving);
	}

	[Fact]
	public void TunnelDiscipleTravelsToTheCameraScreamsAndDiesWhenItsSymbolIsDrawn()
	{
		var player = Player();
		player.gameObject.AddComponent<GestureReader>();
		Image disciple = Img(), symbol = Img();
		symbol.sprite = Sprite("line");
		var ui = Add<TunnelDiscipleUI>(Obj("DiscipleUI", 0, "tunnel disciple ui"), "disciple_image", disciple, "symbol_image", symbol);
		ui.gameObject.SetActive(true);
		var attack = Spawn<TunnelDiscipleAttack, TunnelDiscipleAnimation>(6, "subsequent_delay", 1f);
		// A 0.5 s zigzag_duration lets the 0.6 s run after SinkIntoGroundEnd bring the disciple
		// all the way to the camera, where its UI image and symbol show.
		Program.Set(attack.GetComponent<TunnelDiscipleAnimation>(), "zigzag_duration", 0.5f);
		attack.SendMessage("IdleToMoveStart");
		Run(0.1f);
		Assert.True(attack.IsAttacking);
		attack.SendMessage("SinkIntoGroundEnd");
		Run(0.6f);
		Assert.Equal(0, Distance(attack), 2);
		Assert.True(ui.IsSymbolActive);
		Assert.True(disciple.enabled);
		Assert.Equal(1, disciple.color.r);
		Run(2.1f);
		// Within 2.1 s one scream costs 0.1 health; the line stroke then hides the symbol and
		// kills the disciple, and 2 more seconds add no damage.
		Assert.Equal(0.9f, player.PercentHealth, 3);
		Reader.readGesture(Stroke(400, 450, 400, 150));
		Assert.False(ui.IsSymbolActive);
		Assert.False(symbol.enabled);
		Assert.False(attack.IsAlive);
		Run(2);
		Assert.Equal(0.9f, player.PercentHealth, 3);
		Assert.False(attack.gameObject.activeSelf);
	}
}
