/// <summary>
/// Holds string identifiers for achievements, one quest and one event as const fields, each valued
/// as its field name upper-cased plus an _ID suffix. Because they are const, callers compile the
/// text in, so changing a value means rebuilding those callers.
/// </summary>
public static class ThiefPrincessTest
{
	//achievements
	public const string achievement_all_items = "ACHIEVEMENT_ALL_ITEMS_ID";
	public const string achievement_critical_2 = "ACHIEVEMENT_CRITICAL_2_ID";
	public const string achievement_critical_3 = "ACHIEVEMENT_CRITICAL_3_ID";
	public const string achievement_thief = "ACHIEVEMENT_THIEF_ID";
	public const string achievement_halfway = "ACHIEVEMENT_HALFWAY_ID";
	public const string achievement_all_boss_killed = "ACHIEVEMENT_ALL_BOSS_KILLED_ID";
	
	//quest
	public const string quest_steal_100_gold = "QUEST_STEAL_100_GOLD_ID";
	
	//achievements
	public const string achievement_won = "ACHIEVEMENT_WON_ID";
	/// <summary>
	/// The numbered thief variants are identifiers separate from the unnumbered achievement_thief,
	/// not values derived from it.
	/// </summary>
	public const string achievement_thief_2 = "ACHIEVEMENT_THIEF_2_ID";
	public const string achievement_thief_3 = "ACHIEVEMENT_THIEF_3_ID";
	public const string achievement_dodge_2 = "ACHIEVEMENT_DODGE_2_ID";
	public const string achievement_dodge_3 = "ACHIEVEMENT_DODGE_3_ID";
	public const string achievement_dodge = "ACHIEVEMENT_DODGE_ID";
	
	//event
	public const string event_steal_100_gold = "EVENT_STEAL_100_GOLD_ID";
	
	//achievement
	public const string achievement_critical = "ACHIEVEMENT_CRITICAL_ID";
}
