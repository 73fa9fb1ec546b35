using UnityEngine;
using Xunit;

public class MovingTests : GameTest
{
	[Fact]
	public void Arrow_keys_and_taps_step_one_tile_walls_and_enemies_bounce_back_and_each_step_hands_the_turn_on ()
	{
		Start ("level1");
		var enemy = EnemyAt (1, 0);

		Run ("right");
		Assert.Equal (Scenes.Tile (0, 0), Player.transform.position);
		Assert.Equal (Scenes.Tile (1, 0), enemy.transform.position);

		Run ("up");
		Assert.Equal (Scenes.Tile (0, 1), Player.transform.position);
		// The enemy had its turn: it waits twice before it moves.
		Assert.Equal (2, enemy.turn);

		Run ("up");
		Assert.Equal (Scenes.Tile (0, 1), Player.transform.position);

		// The screen's centre is the camera, at tile (0, 0); a touch to the left steps left.
		Run ("tap 100 136");
		Assert.Equal (Scenes.Tile (-1, 1), Player.transform.position);
		Assert.Equal ("left", Player.faceing);

		// A step ends on its own axis only, also where x equals the target y.
		Player.transform.position = new Vector3 (-56, -40, 0);
		Run ("down");
		Assert.Equal (new Vector3 (-56, -56, 0), Player.transform.position);
	}
}
