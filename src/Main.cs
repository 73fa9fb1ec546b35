/*
 * Drives the main menu's display of saved progress and unlocks talent-tier achievements as play
 * counters pass their thresholds. Start copies saved values from PlayerPrefs into the shared
 * Globals component, seeds default item and new-game keys, and restores each talent tier already
 * unlocked. Update then runs every frame: it applies new-game starting values once a spawned
 * player exists, checks each achievement threshold, and rewrites all the on-screen counters from
 * Globals. PlayerPrefs and the Globals component are the state shared between the two passes, and
 * per-achievement flags stop each unlock from running more than once.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu.
/// </summary>
public class Main : MonoBehaviour {
	/// <summary>
	/// Scene object whose Globals component holds the live gold, counters and talent percentages
	/// that every method here reads or writes.
	/// </summary>
	GameObject Globals;
	/// <summary>
	/// The gold text.
	/// </summary>
	GameObject GoldText;
	/// <summary>
	/// The Hag's Gold text
	/// </summary>
	GameObject GoldTextHag;

	/// <summary>
	/// The Pickpockettext
	/// </summary>
	GameObject Pickpockettext; //1

	/// <summary>
	/// The sneakattacktext
	/// </summary>
	GameObject Sneakattacktext; //2

	/// <summary>
	/// The dodge text
	/// </summary>
	GameObject dodgetext; //3

	GameObject poison;
	GameObject invisamount;
	GameObject levelamount;

	GameObject hagtextbox;
	GameObject hagtext;

	public bool coinachievement;
	public bool placeholderachievement1;
	public bool placeholderachievement2;
	public bool placeholderachievement3;
	public bool placeholderachievement4;
	public bool placeholderachievement5;
	public bool placeholderachievement6;
	public bool placeholderachievement7;
	public bool placeholderachievement8;

	/// <summary>
	/// Start must run before Update touches the cached objects, since every Find result below is
	/// used without a null check.
	/// </summary>
	void Start()
	{
		Globals = GameObject.Find("Globals");
		GoldText = GameObject.Find ("GoldText");
		GoldTextHag = GameObject.Find ("GoldTextHag");
		Pickpockettext = GameObject.Find ("Stat1");
		Sneakattacktext = GameObject.Find ("Stat2");
		dodgetext = GameObject.Find ("stat3");
		poison = GameObject.Find ("poison");
		invisamount = GameObject.Find ("invisamount");
		levelamount = GameObject.Find ("Levelsexp");

		// Keys that were never saved read as 0, so a fresh install starts with zero gold and
		// counters. Some key names differ from the field names, for example "coins" feeds gold and
		// "invis" feeds invispotion.
		Globals.GetComponent<Globals> ().gold = PlayerPrefs.GetInt ("coins");
		Globals.GetComponent<Globals>().goldhag = PlayerPrefs.GetFloat ("goldhag");
		Globals.GetComponent<Globals>().expbarScale = PlayerPrefs.GetFloat ("xpbar");
		Globals.GetComponent<Globals> ().stealamount = PlayerPrefs.GetInt ("stealamount");
		Globals.GetComponent<Globals> ().goldProgress = PlayerPrefs.GetFloat ("goldProgress");
		Globals.GetComponent<Globals> ().dodgeamount = PlayerPrefs.GetInt ("dodgeamount");
		Globals.GetComponent<Globals> ().critamount = PlayerPrefs.GetInt ("critamount");
		Globals.GetComponent<Globals> ().poison = PlayerPrefs.GetInt ("poison");
		Globals.GetComponent<Globals> ().invispotion = PlayerPrefs.GetInt ("invis");

		// The hag dialogue box is hidden in every scene except "Main".
		if (Application.loadedLevelName != "Main") {
			GameObject.Find ("hagtextbox").SetActive (false);
		}

		print("" + Globals.GetComponent<Globals> ().goldhag);

		// Each default is written only when its key is absent, so existing saves keep their
		// values; "newgame" starting at 1 lets Update apply starting values once.
		if (!PlayerPrefs.HasKey ("mainlightning")) {
			PlayerPrefs.SetInt ("mainlightning", 0);
		}
		if (!PlayerPrefs.HasKey ("newgame")) {
			PlayerPrefs.SetInt ("newgame", 1);
		}
		if (!PlayerPrefs.HasKey ("itemlevel")) {
			PlayerPrefs.SetInt ("itemlevel", 0);
		}
		if (!PlayerPrefs.HasKey ("daggeritem")) {
			PlayerPrefs.SetInt ("daggeritem", 0);
		}
		if (!PlayerPrefs.HasKey ("handitem")) {
			PlayerPrefs.SetInt ("handitem", 0);
		}
		if (!PlayerPrefs.HasKey ("crititem")) {
			PlayerPrefs.SetInt ("crititem", 0);
		}
		if (!PlayerPrefs.HasKey ("cloakitem")) {
			PlayerPrefs.SetInt ("cloakitem", 0);
		}
		if (!PlayerPrefs.HasKey ("heartitem")) {
			PlayerPrefs.SetInt ("heartitem", 0);
		}

		if (!PlayerPrefs.HasKey ("allitems")) {
			PlayerPrefs.SetInt ("allitems", 0);
		}

		//achievement stats
		if (PlayerPrefs.GetInt ("coinachievement") == 1) {
			Globals.GetComponent<Globals> ().steal = 10;
			GameObject.Find ("grid").GetComponent<Image> ().color  = Color.white;
		}
		if (PlayerPrefs.GetInt ("placeholderachievement1") == 1) {
			Globals.GetComponent<Globals> ().steal = 15;
			GameObject.Find ("grid (1)").GetComponent<Image> ().color  = Color.white;
		}
		if (PlayerPrefs.GetInt ("placeholderachievement2") == 1) {
			Globals.GetComponent<Globals> ().steal = 20;
			GameObject.Find ("grid (2)").GetComponent<Image> ().color  = Color.white;
		}
		if (PlayerPrefs.GetInt ("placeholderachievement3") == 1) {
			Globals.GetComponent<Globals> ().sneakattack = 15;
			GameObject.Find ("grid (5)").GetComponent<Image> ().color  = Color.white;
		}
		if (PlayerPrefs.GetInt ("placeholderachievement4") == 1) {
			Globals.GetComponent<Globals> ().sneakattack = 20;
			GameObject.Find ("grid (4)").GetComponent<Image> ().color  = Color.white;
		}
		if (PlayerPrefs.GetInt ("placeholderachievement5") == 1) {
			Globals.GetComponent<Globals> ().sneakattack = 25;
			GameObject.Find ("grid (3)").GetComponent<Image> ().color  = Color.white;
		}
		if (PlayerPrefs.GetInt ("placeholderachievement6") == 1) {
			Globals.GetComponent<Globals> ().dodge = 30;
			GameObject.Find ("grid (6)").GetComponent<Image> ().color  = Color.white;
		}
		if (PlayerPrefs.GetInt ("placeholderachievement7") == 1) {
			Globals.GetComponent<Globals> ().dodge = 35;
			GameObject.Find ("grid (7)").GetComponent<Image> ().color  = Color.white;
		}
		if (PlayerPrefs.GetInt ("placeholderachievement8") == 1) {
			Globals.GetComponent<Globals> ().dodge = 40;
			GameObject.Find ("grid (8)").GetComponent<Image> ().color  = Color.white;
		}
	}


	void invispotion()
	{
		// The counter and every direct child get the same "x"-prefixed string, so each child must
		// carry a Text component.
		invisamount.GetComponent<Text>().text = "x" + Globals.GetComponent<Globals>().invispotion;
		foreach (Transform child in invisamount.transform)
		{
			child.GetComponent<Text>().text = "x" + Globals.GetComponent<Globals>().invispotion;
		}
	}
		void goldtext()
	{
		// "n0" adds group separators and drops decimals according to the current culture; under
		// en-US, 1234567 shows as "x1,234,567".
		string goldtextstring = Globals.GetComponent<Globals>().gold.ToString("n0");
		GoldText.GetComponent<Text>().text = "x" +  goldtextstring;
		foreach (Transform child in GoldText.transform)
		{
			child.GetComponent<Text>().text = "x" +  goldtextstring;
		}
	}

	void goldtexthag()
	{
		// goldhag is formatted the same way, so a fractional value is rounded for display; 1234.6
		// shows as "x1,235".
		string goldhagstring = Globals.GetComponent<Globals>().goldhag.ToString("n0");
		GoldTextHag.GetComponent<Text>().text = "x" + goldhagstring;
		foreach (Transform child in GoldTextHag.transform)
		{
			child.GetComponent<Text>().text = "x" +  goldhagstring;
		}
	}
	void poisontext()
	{
		poison.GetComponent<Text>().text = "x" + Globals.GetComponent<Globals>().poison;
		foreach (Transform child in poison.transform)
		{
			child.GetComponent<Text>().text = "x" +  Globals.GetComponent<Globals>().poison;
		}
	}
	void leveltext()
	{
		levelamount.GetComponent<Text>().text = "Lvl " + Globals.GetComponent<Globals>().levelexp;
		foreach (Transform child in levelamount.transform)
		{
			child.GetComponent<Text>().text = "Lvl " +  Globals.GetComponent<Globals>().levelexp;
		}
	}

	/// <summary>
	/// Called on every fresh unlock, enlarging the pause button to three times its size on x and y.
	/// </summary>
	void talentscaleup()
	{
		GameObject.Find("PauseButton").transform.localScale = new Vector3 (3, 3, 1);
	}
	void hagtalkingtext()
	{
		hagtext.GetComponent<Text>().text = "Go steal the treasure from the skeletons";
		foreach (Transform child in hagtext.transform)
		{
			child.GetComponent<Text>().text = "Go steal the treasure from the skeletons";
		}
	}

	void Update () {

		// Waits until a spawned player exists, then sets starting health, poison and invisibility
		// in both Globals and PlayerPrefs. Clearing "newgame" makes this a one-time step per save.
		if (PlayerPrefs.GetInt ("newgame") == 1 && GameObject.Find ("player(Clone)")) {
			GameObject.Find ("player(Clone)").GetComponent<Controls> ().health = 2;
			Globals.GetComponent<Globals> ().poison = 3;
			Globals.GetComponent<Globals> ().invispotion = 1;
			PlayerPrefs.SetInt ("health", 2);
			PlayerPrefs.SetInt ("poison", 3);
			PlayerPrefs.SetInt ("invis", 1);
			PlayerPrefs.SetInt ("mainlightning", 0);
			PlayerPrefs.SetInt ("newgame", 0);
		}

		// Each tier fires once: the threshold must be reached and its PlayerPrefs flag must still
		// be 0, and setting the flag prevents a repeat. Tiers are checked in ascending order
		// within one frame, so if stealamount jumps from 20 to 120, all three steal tiers fire in
		// that frame and steal ends at 20.
		if (Globals.GetComponent<Globals> ().stealamount >= 30 && PlayerPrefs.GetInt ("coinachievement") == 0) {
			Globals.GetComponent<Globals> ().steal = 10;
			PlayerPrefs.SetInt ("coinachievement", 1);
			GameObject.Find ("grid").GetComponent<Image> ().color  = Color.white;
			talentscaleup ();


			// Reports full progress for the achievement through Unity's Social API. The callback
			// ignores the result, and the flag above is already set.
			Social.ReportProgress(ThiefPrincessTest.achievement_thief, 100.0, (bool success) => {
			});
		}
		if (Globals.GetComponent<Globals> ().stealamount >= 90 && PlayerPrefs.GetInt ("placeholderachievement1") == 0) {
			Globals.GetComponent<Globals> ().steal = 15;
			PlayerPrefs.SetInt ("placeholderachievement1", 1);
			GameObject.Find ("grid (1)").GetComponent<Image> ().color  = Color.white;
			talentscaleup ();


			Social.ReportProgress(ThiefPrincessTest.achievement_thief_2, 100.0, (bool success) => {
			});
		}
		if (Globals.GetComponent<Globals> ().stealamount >= 120 && PlayerPrefs.GetInt ("placeholderachievement2") == 0) {
			Globals.GetComponent<Globals> ().steal = 20;
			PlayerPrefs.SetInt ("placeholderachievement2", 1);
			GameObject.Find ("grid (2)").GetComponent<Image> ().color  = Color.white;
			talentscaleup ();


			Social.ReportProgress(ThiefPrincessTest.achievement_thief_3, 100.0, (bool success) => {
			});
		}
		// Crit tiers follow the same pattern, driven by critamount at 5, 15 and 20 and setting
		// sneakattack to 15, 20 and 25. Their grid images run in the order 5, 4, 3.
		if (Globals.GetComponent<Globals> ().critamount >= 5 && PlayerPrefs.GetInt ("placeholderachievement3") == 0) {
			Globals.GetComponent<Globals> ().sneakattack = 15;
			PlayerPrefs.SetInt ("placeholderachievement3", 1);
			GameObject.Find ("grid (5)").GetComponent<Image> ().color  = Color.white;
			talentscaleup ();

			Social.ReportProgress(ThiefPrincessTest.achievement_critical, 100.0, (bool success) => {
			});
		}
		if (Globals.GetComponent<Globals> ().critamount >= 15 && PlayerPrefs.GetInt ("placeholderachievement4") == 0) {
			Globals.GetComponent<Globals> ().sneakattack = 20;
			PlayerPrefs.SetInt ("placeholderachievement4", 1);
			GameObject.Find ("grid (4)").GetComponent<Image> ().color  = Color.white;
			talentscaleup ();

			Social.ReportProgress(ThiefPrincessTest.achievement_critical_2, 100.0, (bool success) => {
			});
		}
		if (Globals.GetComponent<Globals> ().critamount >= 20 && PlayerPrefs.GetInt ("placeholderachievement5") == 0) {
			Globals.GetComponent<Globals> ().sneakattack = 25;
			PlayerPrefs.SetInt ("placeholderachievement5", 1);
			GameObject.Find ("grid (3)").GetComponent<Image> ().color  = Color.white;
			talentscaleup ();

			Social.ReportProgress(ThiefPrincessTest.achievement_critical_3, 100.0, (bool success) => {
			});
		}
		// Dodge tiers follow the same pattern, driven by dodgeamount at 5, 15 and 20 and setting
		// dodge to 30, 35 and 40.
		if (Globals.GetComponent<Globals> ().dodgeamount >= 5 && PlayerPrefs.GetInt ("placeholderachievement6") == 0) {
			Globals.GetComponent<Globals> ().dodge = 30;
			PlayerPrefs.SetInt ("placeholderachievement6", 1);
			GameObject.Find ("grid (6)").GetComponent<Image> ().color  = Color.white;
			talentscaleup ();

			Social.ReportProgress(ThiefPrincessTest.achievement_dodge, 100.0, (bool success) => {
			});
		}
		if (Globals.GetComponent<Globals> ().dodgeamount >= 15 && PlayerPrefs.GetInt ("placeholderachievement7") == 0) {
			Globals.GetComponent<Globals> ().dodge = 35;
			PlayerPrefs.SetInt ("placeholderachievement7", 1);
			GameObject.Find ("grid (7)").GetComponent<Image> ().color  = Color.white;
			talentscaleup ();

			Social.ReportProgress(ThiefPrincessTest.achievement_dodge_2, 100.0, (bool success) => {
			});
		}
		if (Globals.GetComponent<Globals> ().dodgeamount >= 20 && PlayerPrefs.GetInt ("placeholderachievement8") == 0) {
			Globals.GetComponent<Globals> ().dodge = 40;
			PlayerPrefs.SetInt ("placeholderachievement8", 1);
			GameObject.Find ("grid (8)").GetComponent<Image> ().color  = Color.white;
			talentscaleup ();

			Social.ReportProgress(ThiefPrincessTest.achievement_dodge_3, 100.0, (bool success) => {
			});
		}

		// These four achievements have their own "...achievement" flags and change no stats. Each
		// flag is written right after the report call without waiting for the callback, so each
		// report is sent once.
		if (PlayerPrefs.GetInt ("allitems") == 1 && PlayerPrefs.GetInt ("allitemsachievement") != 1) {
			Social.ReportProgress(ThiefPrincessTest.achievement_all_items, 100.0, (bool success) => {
			});
			PlayerPrefs.SetInt ("allitemsachievement", 1);
		}
		// Requires all four boss keys to equal exactly 1 at the same time.
		if (PlayerPrefs.GetInt ("skeletonboss") == 1 && PlayerPrefs.GetInt ("frogboss") == 1 && PlayerPrefs.GetInt ("jellyboss") == 1 && PlayerPrefs.GetInt ("wrathboss") == 1 && PlayerPrefs.GetInt ("bossachievement") != 1) {
			Social.ReportProgress(ThiefPrincessTest.achievement_all_boss_killed, 100.0, (bool success) => {
			});
			PlayerPrefs.SetInt ("bossachievement", 1);
		}
		// Compares the float goldhag against the threshold, so the achievement fires once goldhag
		// reaches or passes it.
		if (Globals.GetComponent<Globals> ().goldhag >= 13107485 && PlayerPrefs.GetInt ("halfwayachievement") != 1) {
			Social.ReportProgress(ThiefPrincessTest.achievement_halfway, 100.0, (bool success) => {
			});
			PlayerPrefs.SetInt ("halfwayachievement", 1);
		}
		if (PlayerPrefs.GetInt ("win") == 1 && PlayerPrefs.GetInt ("winachievement") != 1) {
			Social.ReportProgress(ThiefPrincessTest.achievement_won, 100.0, (bool success) => {
			});
			PlayerPrefs.SetInt ("winachievement", 1);
		}

		// Labels are refreshed after the achievement checks, so any tier unlocked in this frame
		// shows its new percentage immediately.
		goldtext();
		goldtexthag ();

		// Writes the three stat labels from Globals, with the percentage wrapped in a rich-text
		// color tag that the Text component must have rich text enabled to render. Unlike the
		// other counters, only the label itself is updated, not its children.
		Pickpockettext.GetComponent<Text>().text = "Steal <color=#00ff0Cff>" + Globals.GetComponent<Globals>().steal + "%</color>";

		Sneakattacktext.GetComponent<Text>().text = "Crit <color=#00ff0Cff>" + Globals.GetComponent<Globals>().sneakattack + "%</color>";

		dodgetext.GetComponent<Text>().text = "Dodge <color=#00ff0Cff>" + Globals.GetComponent<Globals>().dodge + "%</color>";

		poisontext ();
		invispotion ();

		// Level is shown as "Lvl " followed by levelexp. This value is not loaded in Start, so it
		// shows whatever Globals currently holds.
		leveltext();
	}
}
