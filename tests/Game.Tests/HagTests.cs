/*
 * Covers the hag on Main in her three states. With no gold she gives a quest that sends the player
 * to a level. With gold she banks it into her store, which drives the level and xp bar. Past level
 * 20 she becomes a boss whose death wins. A last test checks that a saved win flag returns the
 * player to Main.
 */
using System;
using UnityEngine;
using Xunit;

public class HagTests : GameTest
{
	[Fact]
	public void With_no_gold_the_hag_gives_a_quest_and_sends_the_player_to_a_level_of_its_enemies ()
	{
		Start ();
		Run ("right");
		// leveltype counts from 1, so it is shifted to index enemyTypes.
		var type = Scenes.enemyTypes[PlayerPrefs.GetInt ("leveltype") - 1];
		Assert.Contains (type + "s", Hud ("hagtext"));
		Assert.Equal (1, PlayerPrefs.GetInt (type + "level"));

		Wait (1);
		// The range end is excluded, so the scene is one of names[2] to names[11].
		Assert.Contains (Scene, Scenes.names[2..12]);
		Assert.NotNull (Find (type + "_boss(Clone)"));
		// The player lands in the beam and lightning.
		Assert.Equal (1, Count ("landing(Clone)"));
	}

	[Fact]
	public void The_hag_takes_the_gold_into_her_store_which_fills_the_xp_bar_and_raises_the_level ()
	{
		Start ();
		// The g key adds 1000 gold.
		Run ("g");
		Assert.Equal ("x1,000", Hud ("GoldText"));
		Run ("right");
		// The wait lets the handover finish and the HUD redraw.
		Wait (5);

		Assert.Equal (0, Globals.gold);
		Assert.Equal (1000f, Globals.goldhag);
		Assert.Equal (1000f, PlayerPrefs.GetFloat ("goldhag"));
		Assert.Equal (0, PlayerPrefs.GetInt ("coins"));
		Assert.Equal ("Main", Scene);
		// 1000 passes the targets 100, 200, 400 and 800; the bar shows (1000 - 600) / 1600 of 3.
		Assert.Equal ("Lvl 5", Hud ("Levelsexp"));
		// The next target after 800 doubles to 1600.
		Assert.Equal (1600, Globals.targetgold);
		Assert.Equal (0.75f, Find ("xpBar").transform.localScale.x, 3);
	}

	[Fact]
	public void At_level_20_the_hag_turns_into_the_boss_whose_death_wins_the_game ()
	{
		// A store of 6e7 gold sets the level past 20, which turns the hag into a boss.
		Start ("Main", "newgame", 0, "health", 3, "goldhag", 6e7f);
		Assert.Equal ("Lvl 21", Hud ("Levelsexp"));
		// With steal and sneak attack at zero, the bump is a plain hit.
		Globals.steal = 0;
		Globals.sneakattack = 0;
		Run ("right");

		var hag = Find ("Hag(Clone)");
		Assert.Null (hag.GetComponent<Hag> ());
		Assert.True (hag.GetComponent<Enemy_v2> ().enabled);
		Assert.Equal ("Enemy", hag.tag);
		Assert.NotNull (Find ("hagbossintro(Clone)"));
		Assert.Equal (8, hag.GetComponent<Enemy_v2> ().health);

		// At one health and frozen, the next bump kills her without a counter move.
		hag.GetComponent<Enemy_v2> ().health = 1;
		hag.GetComponent<Enemy_v2> ().enemytype = 1000;
		Run ("right");
		Assert.Equal (1, Count ("youwin(Clone)"));
		Assert.Equal ("win", Find ("hagbossintro(Clone)").GetComponent<AudioSource> ().clip.name);
		Assert.Equal (0, PlayerPrefs.GetInt ("goldhag"));
		Assert.Contains ("Social.ReportProgress ACHIEVEMENT_WON_ID 100", Output);
		Assert.Equal (1, PlayerPrefs.GetInt ("winachievement"));
	}

	[Fact]
	public void The_win_flag_takes_the_player_back_to_Main ()
	{
		Start ("level1", "win", 1);
		Assert.Equal (0, PlayerPrefs.GetInt ("win"));
		Wait (1);
		Assert.Equal ("Main", Scene);
	}
}
