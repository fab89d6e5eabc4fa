/*
 * Covers the player-side UI: PlayerHealth with its HealthScreen fill and damage flash, the
 * SpellButton charge gauge, and orbs that heal or charge when clicked. Health builds the screen
 * first and wires it into the player by field name; Button does the same for the gauge. The static
 * fill and image fields hold whatever the last builder made, so each test reads the parts it built
 * itself. Fill heights are read from localScale.y, the fraction shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
	static RectTransform fill;
	static Image flash;

	static PlayerHealth Health(params object[] fields)
	{
		fill = Obj("Fill", 0, "Untagged", Obj("UI").transform).AddComponent<RectTransform>();
		flash = Img();
		var screen = Add<HealthScreen>(Obj("HealthScreen"), "my_fill", fill, "damage_image", flash);
		screen.gameObject.SetActive(true);
		var player = Player(fields);
		Program.Set(player, "my_health_screen", screen);
		return player;
	}

	[Fact]
	public void HealthIsClampedShownFlashedAndEndsInDeath()
	{
		var player = Health();
		// Losing 30 from full leaves 0.7; the flash is at full alpha after 0.1 s and gone by 0.2
		// s.
		player.Modify(-30);
		Assert.Equal(0.7f, fill.localScale.y, 3);
		Run(0.1f);
		Assert.Equal(1, flash.color.a, 2);
		Run(0.1f);
		Assert.Equal(0, flash.color.a, 2);
		player.Modify(50);
		Assert.Equal(1, player.PercentHealth);
		// The 0.4 s pause gets past the invulnerability span, so the -200 lands; health floors at
		// 0 and healing after death is ignored.
		Run(0.4f);
		player.Modify(-200);
		Assert.False(player.IsAlive);
		player.Modify(10);
		Assert.Equal(0, player.PercentHealth);
		Assert.Equal(0, fill.localScale.y);
	}

	[Fact]
	public void SecondHitWithinTheInvulnerabilitySpanFlashesAndHurtsNothing()
	{
		var player = Health();
		player.Modify(-10);
		// A second hit 0.3 s after the first neither flashes nor hurts; at 0.6 s a hit flashes
		// again, so the span ends between the two.
		Run(0.3f);
		player.Modify(-10);
		Run(0.1f);
		Assert.Equal(0, flash.color.a);
		Assert.Equal(0.9f, player.PercentHealth, 3);
		Run(0.2f);
		player.Modify(-10);
		Run(0.1f);
		Assert.Equal(1, flash.color.a, 2);
	}

	[Fact]
	public void RegenerationStartsAtTheCriticalLowAndStopsAtItsCap()
	{
		var player = Health("regen_delay", 0.5f, "regen_interval", 0.5f);
		// At 0.3 nothing regenerates; the extra -10 drops health to 0.2, and one tick after the
		// 0.5 s delay brings it to 0.25, so each tick adds 0.05 until it stops at 0.5.
		player.Modify(-70);
		Run(1.1f);
		Assert.Equal(0.3f, player.PercentHealth, 3);
		player.Modify(-10);
		Run(0.6f);
		Assert.Equal(0.25f, player.PercentHealth, 3);
		Run(5);
		Assert.Equal(0.5f, player.PercentHealth, 3);
	}

	static SpellButton button;
	static Image buttonTop;

	static SpellButton Button(float recharge)
	{
		buttonTop = Img(1);
		fill = Obj("Fill", 0, "Untagged", Obj("UI").transform).AddComponent<RectTransform>();
		button = Add<SpellButton>(Obj("SpellButton", 0, "spell button"), "my_fill", fill, "button_top", buttonTop.gameObject, "capacity", 10f, "recharge_per_sec", recharge);
		button.gameObject.SetActive(true);
		return button;
	}

	[Fact]
	public void SpellGaugeRechargesFillsUpToItsCapacityAndIsUsedUp()
	{
		// Capacity 10 at 2 per second: 1 s gives 2/10 = 0.2, FillUp(3) gives 5/10 = 0.5,
		// FillUp(100) clamps at 1, and UseUpCharge empties it and darkens the button top to r 0.
		Button(2);
		Run(1);
		Assert.Equal(0.2f, fill.localScale.y, 2);
		button.FillUp(3);
		Assert.Equal(0.5f, fill.localScale.y, 2);
		button.FillUp(100);
		Assert.Equal(1, fill.localScale.y);
		button.UseUpCharge();
		Assert.Equal(0, fill.localScale.y);
		Run(0.2f);
		Assert.Equal(0, buttonTop.color.r);
	}

	static Orb Orb(int type)
	{
		GameObject g = Obj("Orb");
		g.AddComponent<RectTransform>();
		g.AddComponent<Image>();
		var orb = g.AddComponent<Orb>();
		g.SetActive(true);
		g.SetActive(true); // Awake hides the orb until its caller shows it.
		orb.Init(4, 0.2f, 0.2f, 0.2f);
		// The orb flies from (0, 0) to (100, 50); type chooses its effect, with 0 healing and 1
		// charging in the test below.
		orb.Animate(new Vector2(0, 0), new Vector2(100, 50), type);
		return orb;
	}

	[Fact]
	public void OrbsFlyHealOrChargeOncePerShowingThenFadeAndHide()
	{
		var player = Health();
		Button(0);
		player.Modify(-10);
		Orb health = Orb(0), mana = Orb(1);
		// After 0.25 s the health orb has arrived at x 100 and is tinted green.
		Run(0.25f);
		Assert.Equal(100, health.GetComponent<RectTransform>().anchoredPosition.x, 2);
		Assert.Equal(Color.green.g, health.GetComponent<Image>().color.g);
		// Each orb acts only once: two clicks each raise health only from 0.9 to 0.94, and the
		// gauge, which never recharges here, only from 0 to 0.4.
		health.ClickHandler();
		mana.ClickHandler();
		health.ClickHandler();
		mana.ClickHandler();
		Assert.Equal(0.94f, player.PercentHealth, 3);
		Assert.Equal(0.4f, fill.localScale.y, 3);
		Run(0.3f);
		Assert.False(health.gameObject.activeSelf);
		Assert.False(mana.gameObject.activeSelf);
		// The orbs fade and hide within 0.3 s, and a type 2 orb changes neither value.
		Orb(2).ClickHandler();
		Assert.Equal(0.94f, player.PercentHealth, 3);
		Assert.Equal(0.4f, fill.localScale.y, 3);
	}
}
