using UnityEngine;

/// <summary>
/// On the "Spawns" object. Spawns the player at this object's position, the camera and, unless one
/// survived the last scene load, the level music. Also holds the music the other scripts switch to.
/// </summary>
public class SpawnPlayer : MonoBehaviour {

	public GameObject player;
	public GameObject maincamera;
	public GameObject levelsong;
	public GameObject hagbossmusicintro;
	public AudioClip win;
	public AudioClip itemlevelclip;

	// Awake, because Hag, PickupTreasure and Controls look the spawned objects up in their Start.
	void Awake () {
		Instantiate (maincamera, new Vector3 (transform.position.x, transform.position.y, -10), transform.rotation);
		Instantiate (player, transform.position, transform.rotation);
		// DoorScript and PickupTreasure keep the playing song across the scene load.
		if (!GameObject.Find ("level1songsource(Clone)")) {
			Instantiate (levelsong);
		}
	}
}
