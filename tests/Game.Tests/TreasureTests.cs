/*
 * Checks the treasure tile below the start point. It pays gold once, saves the game, shows the
 * prize and returns the player to Main. A boss coin is also checked to pay only once.
 */
using UnityEngine;
using Xunit;

public class TreasureTests : GameTest
{
	[Fact]
	public void The_treasure_pays_gold_saves_shows_the_prize_and_takes_the_player_back_to_Main ()
	{
		// itemlevel 0 is saved so the test can see the treasure raise it to 1.
		Start ("level1", "newgame", 0, "health", 3, "itemlevel", 0);
		Globals.gold = 100;
		Run ("down");

		// The payout adds between 256 and 511 gold.
		Assert.InRange (Globals.gold, 100 + 256, 100 + 511);
		Assert.Equal (Globals.gold, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (3, PlayerPrefs.GetInt ("health"));
		Assert.Equal (1, PlayerPrefs.GetInt ("itemlevel"));
		Assert.Equal (1, Count ("prize(Clone)"));
		Assert.Equal (0, Count ("Treasure(Clone)"));
		// The original treasure is replaced by a copy floating 10 units above the player, which is
		// gone a second later.
		Assert.Equal (Player.transform.position + new Vector3 (0, 10), Find ("Treasure(Clone)(Clone)").transform.position);

		Wait (1);
		Assert.Equal (0, Count ("Treasure(Clone)(Clone)"));
		Wait (1);
		Assert.Equal ("Main", Scene);
		Assert.NotNull (Find ("level1songsource(Clone)"));
	}

	[Fact]
	public void The_treasure_pays_once_when_the_player_steps_off_and_back_before_the_load ()
	{
		Start ("level1", "newgame", 0, "health", 3);
		Run ("down");
		int gold = Globals.gold;
		// A button's pointer up frees the movement that the treasure stopped.
		Globals.nomove ();
		Wait (0.4f);
		// Each key is held for a single frame, so the player steps up off the treasure and then
		// back down onto it.
		foreach (var key in new[] { "up", "down" }) {
			Input.held.Add (key);
			Host.Frame ();
			Input.held.Clear ();
			Wait (0.4f);
		}
		Assert.Equal (gold, Globals.gold);
		Assert.Equal (1, Count ("prize(Clone)"));
		Assert.Equal (Scenes.Tile (0, -1), Player.transform.position);
	}

	[Fact]
	public void The_boss_coin_pays_gold_once ()
	{
		Start ("level1");
		Freeze ();
		Globals.gold = 10;
		// The boss stands at tile (1, 1), which the player reaches by stepping up and then bumping
		// right.
		var boss = EnemyAt (1, 1);
		boss.health = 1;
		Globals.steal = 0;
		Globals.sneakattack = 0;
		Run ("up");
		Run ("right");

		// The coin falls beside the bouncing player and pays at once.
		Assert.Equal (0, Count ("bosscoin(Clone)"));
		Assert.InRange (Globals.gold, 10 + 256, 10 + 511);
		Assert.Contains ("+" + (Globals.gold - 10), Popups);
		int gold = Globals.gold;
		// A further bump right lands on the boss's old tile, and the gold stays the same.
		Run ("right");
		Assert.Equal (Scenes.Tile (1, 1), Player.transform.position);
		Assert.Equal (gold, Globals.gold);
	}
}
