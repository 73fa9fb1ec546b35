/*
 * Checks, through the running game, that stat counters set in Globals become the HUD's
 * percentages. It also checks that they unlock achievement tiers reported through Social, colour
 * the talent grid, and come back after a scene load. A second test checks that a save holding
 * every item, every boss flag and a large gold sum reports each of its three achievements once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTests : GameTest
{
	[Fact]
	public void Steal_crit_and_dodge_counts_unlock_tiers_that_are_reported_and_come_back_on_the_next_start ()
	{
		Start ("level1");
		Globals.stealamount = 90;
		Globals.critamount = 20;
		Globals.dodgeamount = 20;
		Wait (0.1f);

		Assert.Equal ("Steal 15%", Hud ("Stat1"));
		Assert.Equal ("Crit 25%", Hud ("Stat2"));
		Assert.Equal ("Dodge 40%", Hud ("stat3"));
		foreach (var id in new[] { "THIEF", "THIEF_2", "CRITICAL", "CRITICAL_2", "CRITICAL_3", "DODGE", "DODGE_2", "DODGE_3" }) {
			Assert.Contains ("Social.ReportProgress ACHIEVEMENT_" + id + "_ID 100", Output);
		}
		// 90 steals unlock the first two thief tiers but not the third, while 20 crits and 20
		// dodges reach all three of their tiers.
		Assert.DoesNotContain ("THIEF_3", Output);
		Assert.Equal (Color.white, Find ("grid (1)").GetComponent<Image> ().color);
		Assert.NotEqual (Color.white, Find ("grid (2)").GetComponent<Image> ().color);
		// The pause button grows to show the new talent, then shrinks back.
		Assert.InRange (Scale ("PauseButton"), 2.1f, 3f);
		Wait (1);
		Assert.Equal (2f, Scale ("PauseButton"), 3);

		// LoadScene only records the name, so the Wait that follows lets the load run before the
		// HUD is read again.
		UnityEngine.SceneManagement.SceneManager.LoadScene ("level2");
		Wait (1);
		Assert.Equal ("Steal 15%", Hud ("Stat1"));
		Assert.Equal ("Crit 25%", Hud ("Stat2"));
		Assert.Equal ("Dodge 40%", Hud ("stat3"));
		Assert.Equal (Color.white, Find ("grid (1)").GetComponent<Image> ().color);
	}

	[Fact]
	public void All_items_all_bosses_and_halfway_are_reported_once ()
	{
		Start ("Main", "allitems", 1, "skeletonboss", 1, "frogboss", 1, "jellyboss", 1, "wrathboss", 1, "goldhag", 13107485f);
		Wait (1);
		foreach (var id in new[] { "ALL_ITEMS", "ALL_BOSS_KILLED", "HALFWAY" }) {
			// Splitting on the id gives one more piece than there are occurrences, so a single
			// report leaves two pieces and the count is 1.
			Assert.Equal (1, Output.Split ("ACHIEVEMENT_" + id + "_ID").Length - 1);
		}
		Assert.Equal (1, PlayerPrefs.GetInt ("bossachievement"));
	}
}
