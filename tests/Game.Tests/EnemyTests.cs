/*
 * Places an enemy beside the frozen player and runs single enemy turns. The turns check the attack
 * against dodge chances of 0 and 100, the slide back to the enemy's tile, and the stealth that a
 * dodge restores. They also check that a stun costs one turn and that a death leaves a gold pile,
 * or for a boss its saved flag and a boss coin.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	[Fact]
	public void Enemies_chase_a_seen_player_and_attack_against_the_dodge_chance ()
	{
		Start ("level1");
		Freeze ();
		var enemy = EnemyAt (1, 0);
		Player.unstealth ();

		Globals.dodge = 0;
		EnemyTurn (enemy);
		// One hit the player cannot dodge takes health from 2 to 1; the second test shows 2
		// remaining when a stunned enemy skips its turn.
		Assert.Equal (1, Player.health);
		Assert.Equal (1, Count ("enemyslash(Clone)"));
		// The attacker slides back to its tile.
		Assert.Equal (Scenes.Tile (1, 0), enemy.transform.position);

		Globals.dodge = 100;
		EnemyTurn (enemy);
		Assert.Equal (1, Player.health);
		Assert.Contains ("Dodge", Popups);
		Assert.Equal (1, PlayerPrefs.GetInt ("dodgeamount"));
		// A dodge hides the player again, and a hidden player is not chased.
		Assert.True (Player.stealthed);
		// With only left and right to pick from, and a seeded draw of 1 choosing the second, the
		// enemy steps right to tile (2, 0) instead of toward the hidden player.
		enemy.texts = new System.Collections.Generic.List<string> { "left", "right" };
		Seed (g => g.Next (0, 2) == 1);
		EnemyTurn (enemy);
		Assert.Equal (Scenes.Tile (2, 0), enemy.transform.position);
	}

	[Fact]
	public void A_stunned_enemy_loses_its_turn_and_a_dead_one_drops_its_coin_and_a_boss_its_flag ()
	{
		Start ("level1");
		Freeze ();
		var enemy = EnemyAt (1, 0);
		Player.unstealth ();
		Globals.dodge = 0;
		enemy.stun = true;
		EnemyTurn (enemy);
		Assert.Equal (2, Player.health);
		Assert.False (enemy.stun);

		// The death is not handled here; the Wait lets the following frames untag the enemy and
		// leave exactly one gold pile.
		enemy.health = 0;
		Wait (1);
		Assert.Equal ("Untagged", enemy.gameObject.tag);
		Assert.Equal (1, Count ("goldpile(Clone)"));

		// In level1 the enemy at tile (1, 1) is the skeleton boss, whose death saves the
		// skeletonboss flag and drops a boss coin.
		var boss = EnemyAt (1, 1);
		boss.health = 0;
		Wait (1);
		Assert.Equal (1, PlayerPrefs.GetInt ("skeletonboss"));
		Assert.Equal (1, Count ("bosscoin(Clone)"));
	}
}
