/*
 * Checks that a hit and the door's lightning set the shared shake flag. The camera must move while
 * shaking and return to its start point once the shake ends.
 */
using UnityEngine;
using Xunit;

public class ShakeTests : GameTest
{
	[Fact]
	public void Hits_and_the_door_s_lightning_shake_the_camera_which_then_comes_back_to_rest ()
	{
		Start ("level1");
		Freeze ();
		var camera = Find ("Main Camera(Clone)").transform;
		var rest = camera.position;
		Globals.steal = 0;
		Globals.sneakattack = 0;
		// Holding right for one tenth of a second bumps the frozen enemy at tile (1, 0).
		Input.held.Add ("right");
		Wait (0.1f);
		Input.held.Clear ();
		Assert.True (Globals.shake);
		Assert.NotEqual (rest, camera.position);

		Wait (1);
		Assert.False (Globals.shake);
		Assert.Equal (rest, camera.position);

		Run ("left");
		Assert.True (Globals.shake);
		// Stepping left reaches the door, which starts its own shake of between 5 and 10.
		Assert.InRange (Find ("door").GetComponent<CameraShake> ().shake, 5, 10);
	}
}
