using System.Linq;
using UnityEngine;
using Xunit;

public class AttackTests : GameTest
{
	[Fact]
	public void Walking_into_an_enemy_steals_hits_or_crits_and_saves_the_counts ()
	{
		Start ("level1");
		Freeze ();
		var enemy = EnemyAt (1, 0);

		Globals.steal = 100;
		Run ("right");
		Assert.Equal (1, Globals.stealamount);
		Assert.Equal (1, PlayerPrefs.GetInt ("stealamount"));
		Assert.Equal (3, enemy.health);

		Globals.steal = 0;
		Globals.sneakattack = 0;
		Run ("right");
		// A hit from hiding: 2 without the dagger, and it reveals the player.
		Assert.Equal (1, enemy.health);
		Assert.Contains ("-2", Popups);
		Assert.False (Player.stealthed);

		Globals.sneakattack = 100;
		Run ("right");
		Assert.Equal (1, Globals.critamount);
		Assert.Equal (1, PlayerPrefs.GetInt ("critamount"));
		Assert.Contains ("-2 Crit", Popups);
		// A crit kill leaves gibs instead of the body.
		Assert.True (enemy == null);
		Assert.Equal (1, Count ("gib(Clone)"));
	}

	[Fact]
	public void Damage_depends_on_hiding_on_the_dagger_and_on_the_crit ()
	{
		Start ("level1");
		Freeze ();
		var enemy = EnemyAt (1, 0);
		Globals.steal = 0;
		foreach (var (hidden, dagger, crit, damage) in new[] {
			(true, 0, 0, 2), (true, 1, 0, 3), (false, 0, 0, 1), (false, 1, 0, 2),
			(true, 0, 100, 3), (true, 1, 100, 4), (false, 0, 100, 2), (false, 1, 100, 3) }) {
			enemy.health = enemy.maxHealth = 10;
			PlayerPrefs.SetInt ("daggeritem", dagger);
			Globals.sneakattack = crit;
			if (hidden) {
				Player.stealth ();
			} else {
				Player.unstealth ();
			}
			Run ("right");
			Assert.Equal (10 - damage, enemy.health);
		}
	}

	[Fact]
	public void The_loot_of_a_steal_keeps_to_its_caps ()
	{
		Start ("level1", "newgame", 0, "health", 2, "poison", 2, "invis", 0);
		Freeze ();
		Globals.steal = 100;

		// 0 to 10: a poison potion, up to 3, then gold.
		SecondRoll (5);
		Run ("right");
		Assert.Equal (3, Globals.poison);
		SecondRoll (5);
		int gold = Globals.gold;
		Run ("right");
		Assert.Equal (3, Globals.poison);
		Assert.True (Globals.gold > gold);
		// The gold popup shows the gold gained.
		Assert.Contains ("+" + (Globals.gold - gold), Popups);

		// 61 to 80: health, up to 3 (4 with the heart), then gold.
		SecondRoll (70);
		Run ("right");
		Assert.Equal (3, Player.health);
		SecondRoll (70);
		gold = Globals.gold;
		Run ("right");
		Assert.Equal (3, Player.health);
		Assert.True (Globals.gold > gold);
		PlayerPrefs.SetInt ("heartitem", 1);
		SecondRoll (70);
		Run ("right");
		Assert.Equal (4, Player.health);

		// 81 to 99: an invisibility potion, only one held, then gold.
		SecondRoll (90);
		Run ("right");
		Assert.Equal (1, Globals.invispotion);
		SecondRoll (90);
		gold = Globals.gold;
		Run ("right");
		Assert.Equal (1, Globals.invispotion);
		Assert.True (Globals.gold > gold);
		Assert.Equal (7, Globals.stealamount);
	}
}
