using UnityEngine;
using Xunit;

public class KeyTests : GameTest
{
	[Fact]
	public void The_test_keys_give_gold_and_loot ()
	{
		Start ("level1");
		Run ("g");
		Assert.Equal (1000, Globals.gold);

		Run ("b");
		Assert.InRange (Globals.gold, 1001, 1199);
		Assert.Contains ("+" + (Globals.gold - 1000), Popups);

		// v and h run the steal's gold and loot code with no enemy touched.
		int gold = Globals.gold;
		Run ("v");
		Assert.InRange (Globals.gold - gold, 2, 214);
		Assert.Contains ("+" + (Globals.gold - gold), Popups);

		Globals.poison = 1;
		Seed (g => g.Next (0, 100) == 5);
		Run ("h");
		Assert.Equal (2, Globals.poison);
	}
}
