/*
 * Walks the player through a level's exit door and checks where it leads and what the run keeps.
 * The gold, health and potions must be saved to PlayerPrefs, and the music object must survive the
 * load while the rest of the old scene goes. The second test checks which scene the door picks
 * from each start for a fixed seed.
 */
using UnityEngine;
using Xunit;

public class DoorTests : GameTest
{
	[Fact]
	public void The_exit_door_saves_the_run_and_loads_the_next_level_with_the_music_playing_on ()
	{
		Start ("level1", "newgame", 0, "health", 3, "invis", 1);
		var music = Find ("level1songsource(Clone)");
		var player = Player;
		Globals.gold = 321;
		Globals.poison = 1;
		Run ("left");
		// Right after the move the scene has not changed yet; only the lightning effect is present
		// until the Wait lets the load happen.
		Assert.Equal ("level1", Scene);
		Assert.Equal (1, Count ("lightning(Clone)"));
		Wait (1);

		// The range 2..12 takes indices 2 through 11, the ten scene names the next level must be
		// one of.
		Assert.Contains (Scene, Scenes.names[2..12]);
		Assert.Equal (321, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (3, PlayerPrefs.GetInt ("health"));
		Assert.Equal (1, PlayerPrefs.GetInt ("poison"));
		Assert.Equal (1, PlayerPrefs.GetInt ("invis"));
		Assert.Equal (1, PlayerPrefs.GetInt ("itemlevel"));
		Assert.Equal (321, Globals.gold);
		Assert.Same (music, Find ("level1songsource(Clone)"));
		Assert.Equal (1, Count ("level1songsource(Clone)"));
		// Nothing else of the old scene is kept.
		Assert.True (player == null);
	}

	[Theory]
	[InlineData ("Main", 0, 0, "tutorial")]
	[InlineData ("level1", 1, 0, "level")]
	[InlineData ("level1", 1, 4, "itemlevel")]
	[InlineData ("itemlevel", 1, 4, "level")]
	public void The_door_leads_from_Main_to_the_tutorial_and_after_the_first_exit_may_lead_to_the_item_level (string scene, int itemlevel, int seed, string next)
	{
		Start (scene, "itemlevel", itemlevel);
		// The seed is set after Start so the door's choice is the same on every run; from level1
		// with itemlevel 1, seed 0 leads to a level and seed 4 to the item level.
		Random.InitState (seed);
		Run ("left");
		Wait (1);
		Assert.StartsWith (next, Scene);
		// Only a normal level's door saves the run.
		Assert.Equal (scene.StartsWith ("level"), PlayerPrefs.HasKey ("samelevel"));
	}
}
