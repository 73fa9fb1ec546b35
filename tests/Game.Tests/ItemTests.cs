/*
 * Loads a level with all five items saved and checks three things. The HUD slots show each item's
 * sprite at full green. The dagger and cloak change the player's look. The stat texts, max health
 * and fourth life slot reflect the items.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests : GameTest
{
	[Fact]
	public void Items_in_the_save_show_in_the_HUD_and_raise_their_stats ()
	{
		Start ("level1", "daggeritem", 1, "cloakitem", 1, "handitem", 1, "heartitem", 1, "crititem", 1);

		// Each pair is a HUD image and the sprite name it must show.
		foreach (var (ui, sprite) in new[] { ("daggerui", "red_dagger"), ("cloakui", "cloak"), ("handui", "hand"), ("heartui", "heartitem"), ("spiritui", "crititem") }) {
			Assert.Equal (sprite, Find (ui).GetComponent<Image> ().overrideSprite.name);
			Assert.Equal (1f, Find (ui).GetComponent<Image> ().color.g);
		}
		Assert.Equal ("red_dagger_equip", Find ("dagger").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal ("Cloak", Player.GetComponent<Animator> ().runtimeAnimatorController.name);
		Assert.Equal ("Steal 30%", Hud ("Stat1"));
		Assert.Equal ("Crit 35%", Hud ("Stat2"));
		Assert.Equal ("Dodge 50%", Hud ("stat3"));
		// The heart item raises max health from 3 to 4 and shows the fourth life slot.
		Assert.Equal (4, Player.maxHealth);
		Assert.Equal (1f, Scale ("life_bg (1)"));
		Assert.Equal (1f, Scale ("heart"));
	}
}
