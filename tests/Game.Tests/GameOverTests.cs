/*
 * Checks the path a lethal hit sets off for a player with one health. It covers the emptied life
 * icon, the coin burst, the save reset and the game-over screen with its music. It ends with Main
 * reloaded with full health and no gold.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest
{
	[Fact]
	public void At_0_health_the_save_is_wiped_coins_drop_and_Main_loads ()
	{
		Start ("level1", "newgame", 0, "health", 1, "coins", 500, "daggeritem", 1, "coinachievement", 1, "stealamount", 40, "poison", 1);
		Freeze ();
		Assert.Equal (new[] { 0f, 0, 1, 0 }, new[] { Scale ("Life"), Scale ("Life (1)"), Scale ("Life (2)"), Scale ("Life (3)") });
		var enemy = EnemyAt (1, 0);
		// With stealth dropped and dodge at zero, the enemy's turn is sure to land its hit.
		Player.unstealth ();
		Globals.dodge = 0;
		EnemyTurn (enemy);

		Assert.Equal (0, Player.health);
		Assert.Equal (0f, Scale ("Life (2)"));
		Assert.Equal (6, Count ("gameovercoin(Clone)"));
		Assert.True (Globals.GUIisTouched);
		// Coins, items and the steal count go to zero, while poison, invisibility and health
		// return to the new-game values.
		foreach (var (key, value) in new[] { ("coins", 0), ("daggeritem", 0), ("coinachievement", 0), ("stealamount", 0), ("poison", 3), ("invis", 1), ("health", 3) }) {
			Assert.Equal (value, PlayerPrefs.GetInt (key));
		}
		Wait (1);
		Assert.Equal (1f, Scale ("GameOver"));
		Assert.Equal ("itemlevelsong", Find ("level1songsource(Clone)").GetComponent<AudioSource> ().clip.name);

		Wait (4);
		Assert.Equal ("Main", Scene);
		Assert.Equal (3, Player.health);
		Assert.Equal ("x0", Hud ("GoldText"));
		Assert.Equal ("Steal 5%", Hud ("Stat1"));
	}
}
