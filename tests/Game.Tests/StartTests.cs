using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void A_saved_game_fills_Globals_and_the_HUD ()
	{
		Start ("Main", "newgame", 0, "coins", 1234, "goldhag", 250f, "poison", 2, "invis", 0, "health", 3, "stealamount", 7);

		Assert.Equal (1234, Globals.gold);
		Assert.Equal (250f, Globals.goldhag);
		Assert.Equal (7, Globals.stealamount);
		Assert.Equal (3, Player.health);
		Assert.Equal ("x1,234", Hud ("GoldText"));
		Assert.Equal ("x250", Hud ("GoldTextHag"));
		Assert.Equal ("x2", Hud ("poison"));
		Assert.Equal ("x0", Hud ("invisamount"));
		// The level follows from the hag's gold: 250 passes the targets 100 and 200.
		Assert.Equal ("Lvl 3", Hud ("Levelsexp"));
	}

	[Fact]
	public void A_new_game_starts_with_2_health_3_poison_and_1_invisibility_potion ()
	{
		Start ();

		Assert.Equal (2, Player.health);
		Assert.Equal (3, Globals.poison);
		Assert.Equal (1, Globals.invispotion);
		Assert.Equal (0, PlayerPrefs.GetInt ("newgame"));
		Assert.Equal (2, PlayerPrefs.GetInt ("health"));
		Assert.Equal ("x3", Hud ("poison"));
		Assert.Equal ("x1", Hud ("invisamount"));
		Assert.Equal (new[] { 0f, 1, 1, 0 }, new[] { Scale ("Life"), Scale ("Life (1)"), Scale ("Life (2)"), Scale ("Life (3)") });
		// Without the heart item the fourth life's slot is hidden.
		Assert.Equal (0f, Scale ("life_bg (1)"));
		// The player, the camera and the music are spawned.
		Assert.NotNull (Find ("Main Camera(Clone)"));
		Assert.True (Find ("level1songsource(Clone)").GetComponent<AudioSource> ().isPlaying);
	}
}
