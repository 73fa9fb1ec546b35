/*
 * Follows the stealth state from the start of a level. The player fades to half opacity, an attack
 * reveals him, the stealth button hides him again using up the one potion, and with no potion left
 * the button does nothing.
 */
using UnityEngine;
using Xunit;

public class StealthTests : GameTest
{
	[Fact]
	public void The_player_hides_fades_back_in_is_revealed_by_an_attack_and_hides_again_with_the_potion ()
	{
		Start ("level1");
		Freeze ();
		Assert.True (Player.stealthed);
		Assert.True (Globals.sneak);
		Wait (2);
		// Two seconds of fading leave the sprite at half opacity.
		Assert.Equal (0.5f, Player.GetComponent<SpriteRenderer> ().material.color.a, 2);

		Globals.steal = 0;
		Globals.sneakattack = 0;
		Run ("right");
		Assert.False (Player.stealthed);
		Assert.False (Globals.sneak);
		Assert.Equal (1f, Player.GetComponent<SpriteRenderer> ().material.color.a);

		Run ("stealthbutton");
		Assert.True (Player.stealthed);
		Assert.Equal (0, Globals.invispotion);

		// With no potion left the button only plays the empty sound.
		Player.unstealth ();
		Run ("stealthbutton");
		Assert.False (Player.stealthed);
	}
}
