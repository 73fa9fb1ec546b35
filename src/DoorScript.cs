using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Handles the exit door: plays the lightning and beam effects, saves player stats to PlayerPrefs
/// and loads the next scene after a fixed delay.
/// </summary>
public class DoorScript : MonoBehaviour {

	GameObject Globals;

	public GameObject lightning;
	public GameObject beam;
	public Camera camera;


	// Use this for initialization
	void Start () {
		// Find other GameObjects
		Globals = GameObject.Find ("Globals");
		// The camera is looked up in a coroutine after a delay, so it is unset for the first
		// quarter second.
		StartCoroutine("door");
	}
	void destroyall()
	{
		Resources.UnloadUnusedAssets ();
	}
	IEnumerator lightnings() {
		// Spawn in Lightning Strike
		yield return new WaitForSeconds (0.2f);
		Globals.GetComponent<Globals> ().move ();

		// Only one lightning is spawned at a time; the name match relies on Unity's "(Clone)"
		// suffix on instantiated prefabs.
		if (!GameObject.Find ("lightning(Clone)")) {
			// The strike spawns 8 units above the player, on the door's z plane.
			Instantiate (lightning, new Vector3 (GameObject.Find ("player(Clone)").transform.position.x, GameObject.Find ("player(Clone)").transform.position.y + 8, transform.position.z), transform.rotation);
			GetComponent<CameraShake> ().addShake (10);

		}
		yield return new WaitForSeconds (1);
		// Destroys whichever lightning clone exists, including one spawned by another script.
		Destroy (GameObject.Find ("lightning(Clone)"));

		// The beam spawns 10 units below the player and is not destroyed here; the scene load
		// clears it.
		Instantiate (beam, new Vector3 (GameObject.Find ("player(Clone)").transform.position.x, GameObject.Find ("player(Clone)").transform.position.y - 10, transform.position.z), transform.rotation);
		GetComponent<CameraShake> ().addShake (1);
		yield return new WaitForSeconds (0.25f);
	}
	IEnumerator door() {
		yield return new WaitForSeconds (0.25f);
		// The camera object is a spawned clone, which is why the wait comes before this lookup.
		camera = GameObject.Find ("Main Camera(Clone)").GetComponent<Camera>();
	}
	//Simple wait function in between a level in which the player just steps onto or collides with the trigger.
	//A wait of 1.45 seconds is used for most levels
	//************************//
	IEnumerator waittime1 () {
		// The 1.45 second delay outlasts the lightning sequence (0.2 + 1 + 0.25 = 1.45), so the
		// effect finishes before the scene changes.
		yield return new WaitForSeconds (1.45f);
		destroyall ();
		// Random.Range with ints excludes the maximum, so this picks build index 2 to 11; index 12
		// is reached only through waittime4.
		SceneManager.LoadScene (Random.Range (2, 12));
	}

	IEnumerator waittime2 () {
		yield return new WaitForSeconds (1.45f);
		destroyall ();
		SceneManager.LoadScene ("tutorial");
	}
		
	IEnumerator waittime4 () {
		yield return new WaitForSeconds (1.45f);
		// Load the item level when a random number between 0 and 99 is less than 50
		if (50 > UnityEngine.Random.Range(0, 100)) {
			print ("itemlevel");
			destroyall ();

			// Build index 12 is the item level that the bonus branch loads.
			SceneManager.LoadScene (12);

		} else {
			destroyall ();
			SceneManager.LoadScene (Random.Range (2, 12));
		}
	}
//********************** //
	void loadlevel() {
		StartCoroutine("lightnings");

		StartCoroutine ("waittime1");

	}
	void loadlevel2() {
		StartCoroutine("lightnings");
		StartCoroutine ("waittime2");
	}
	void loadlevel3() {
		StartCoroutine ("lightnings");
		StartCoroutine ("waittime1");
	}
	void loadlevel4() {
		StartCoroutine ("lightnings");
		StartCoroutine ("waittime4");
	}
	void OnTriggerStay2d(Collider2D other) {

	}
	void OnTriggerEnter2D(Collider2D other) {
		// Keeps the level music playing across the scene load.
		DontDestroyOnLoad (GameObject.Find ("level1songsource(Clone)"));

		if (other.tag == "Player") {
			// Leaving the item level loads a normal level without saving stats or touching the
			// itemlevel flag.
			if (SceneManager.GetActiveScene ().name == "itemlevel") {
				loadlevel ();
			} else {
				print ("collided");
				// The && binds tighter than ||, so any collider in "tiledtesting" takes this
				// branch, not only the player.
				if (Application.loadedLevelName == "Main" && other.tag == "Player" || Application.loadedLevelName == "tiledtesting") {
					loadlevel2 ();
				} else if (other.tag == "Player") {
					// Save the player's gold, health, poison and invisibility potions to the PlayerPrefs

					PlayerPrefs.SetInt ("coins", Globals.GetComponent<Globals> ().gold);
					PlayerPrefs.SetInt ("health", other.gameObject.GetComponent<Controls> ().health);
					PlayerPrefs.SetInt ("poison", Globals.GetComponent<Globals> ().poison);
					PlayerPrefs.SetInt ("invis", Globals.GetComponent<Globals> ().invispotion);
					// The samelevel flag is saved here but never read in these files.
					PlayerPrefs.SetInt ("samelevel", 1);
					// If itemlevel is 0 then set it to 1 and load a normal level, else if it is 1 the item level may be loaded
					if (PlayerPrefs.GetInt ("itemlevel") == 0) {
						// The first exit after the flag is cleared always gives a normal level;
						// from then on each exit may roll the item level.
						PlayerPrefs.SetInt ("itemlevel", 1);
						loadlevel3 ();
					} else if (PlayerPrefs.GetInt ("itemlevel") == 1) {
						loadlevel4 ();
					}
				}
			}
		}
	}


	// Update is called once per frame
	void Update () {

	}
}
