using System.Linq;
using UnityEngine;
using Xunit;

public class PoisonTests : GameTest
{
	[Fact]
	public void The_f_key_and_the_button_throw_a_potion_that_poisons_and_stuns_the_enemy_faced ()
	{
		Start ("level1");
		var enemy = EnemyAt (1, 0);

		Run ("f");
		Assert.Equal (2, enemy.poisoncounter);
		Assert.True (enemy.stun);
		Assert.Equal (new[] { "Poisoned" }, Popups);
		Assert.Equal (2, Globals.poison);
		Assert.Equal (0, Count ("poisonpotion(Clone)"));

		Run ("poitonthrow");
		Assert.Equal (2, Popups.Count (p => p == "Poisoned"));
		Assert.Equal (1, Globals.poison);
		// The button leaves movement free after the pointer is lifted.
		Assert.False (Globals.GUIisTouched);
	}

	[Fact]
	public void Poison_takes_a_health_a_turn_for_two_turns_stuns_and_always_lets_the_player_steal ()
	{
		Start ("level1");
		Freeze ();
		var enemy = EnemyAt (1, 0);
		Run ("f");

		Globals.steal = 0;
		Globals.sneakattack = 0;
		Run ("right");
		Assert.Equal (1, Globals.stealamount);
		Assert.Equal (3, enemy.health);

		// The bump from hiding cost no turn; each step now gives the enemies one.
		Run ("up");
		Assert.Equal (2, enemy.health);
		Assert.Equal (1, enemy.poisoncounter);
		Run ("down");
		Assert.Equal (1, enemy.health);
		Assert.Equal (0, enemy.poisoncounter);
		Run ("up");
		Assert.Equal (1, enemy.health);

		// With 2 health and 2 turns of poison, the first turn takes both.
		enemy.health = 2;
		enemy.poisoncounter = 2;
		Run ("down");
		Assert.True (enemy == null);
		Assert.Equal (1, Count ("goldpile(Clone)"));
	}
}
