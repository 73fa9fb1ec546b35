using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;


/// <summary>
/// Witch character: she takes the player's gold and gives a random quest while levelexp is under
/// 20, and turns into the boss once it reaches 20.
/// </summary>
public class Hag : MonoBehaviour {
	public int sortingOrder;

	private SpriteRenderer sprite;


	GameObject Globals;
	public Camera camera;





	public int pendingGold;
	public float tempHagGold;

	public bool changeGold;

	public GameObject cultist;
	public GameObject lightning;
	public GameObject beam;
	public GameObject textbox;
	public GameObject hagtext;
	public GameObject youwin;

	List<string> enemytypes;
	string[] treasuretext;
	string[] hagphrasebeginning;
	string[] goldhagphrases;

	string enemytyptext;
	string treasuretypetext;
	string hagphrasebeginningtext;
	string goldhagphrasestext;

	int levelnumber;
	int treasurenumber;

	int currentlyDisplayingText;


	// Use this for initialization
	void Start () {
		camera = GameObject.Find("Main Camera(Clone)").GetComponent<Camera>();
		Globals = GameObject.Find ("Globals");
		sprite = GetComponent<SpriteRenderer>();
		sortingOrder = (int)transform.position.y;
		sprite.sortingOrder = -sortingOrder;

		enemytypes = new List<string> () {
			"skeleton",
			"frog",
			"jelly",
			"wrath"
		};
		// This must run before the random pick below so the enemy type never repeats until all
		// four have been used.
		alwaysdifferentlevel ();

		treasuretext = new string[] {
			"Emerald",
			"Ruby",
			"Sapphire",
			"Treasure",
			"Wine",
			"Opals"

		};	
		hagphrasebeginning = new string[] {
			"Go to the",
			"I will send you to the",
			"The"
		};
		goldhagphrases = new string[] {
			"Thank you for the gold my pretty",
			"I could smell you my dear, you smell delicious, I could eat you if things dont work out.",
			"Please leave my cultist alone. They, like you are my servants and their work must be done.",
			"Do not get caught. If you are, you must never speak of me or this place.",
			"Maybe I should just kill you now and get it over with.",
			"Don't even for a moment think of betraying me."
		};
		textbox = GameObject.Find ("hagtextbox");
		hagtext = GameObject.Find ("hagtext");

		textbox.SetActive (false);
		// The list can shrink to one entry, but it is never empty, because all four flags set
		// clears them first.
		enemytyptext = enemytypes[UnityEngine.Random.Range(0, enemytypes.Count)];
		treasuretypetext = treasuretext[UnityEngine.Random.Range(0, treasuretext.Length)];
		hagphrasebeginningtext = hagphrasebeginning [UnityEngine.Random.Range (0, hagphrasebeginning.Length)];
		goldhagphrasestext = goldhagphrases [UnityEngine.Random.Range (0, goldhagphrases.Length)];

		// The health bars are hidden by scaling them to zero while the hag is not an enemy.
		gameObject.GetComponent<Enemy_v2>().healthBar.transform.localScale = new Vector3 (0, 0, 0);
		gameObject.GetComponent<Enemy_v2>().healthBarBG.transform.localScale = new Vector3 (0, 0, 0);
		levelselect ();
		treasureselect ();
		// The chosen level and treasure numbers are saved so the next scene can read them.
		PlayerPrefs.SetInt ("leveltype", levelnumber);
		PlayerPrefs.SetInt ("treasuretype", treasurenumber);

	}
	void destroyall()
	{
		Resources.UnloadUnusedAssets ();
		// Call the Garbage Collector
		GC.Collect();
	}
	void alwaysdifferentlevel() {
		// Once all four types are used the flags reset, so the cycle starts over.
		if (PlayerPrefs.GetInt ("froglevel") == 1 && PlayerPrefs.GetInt ("skeletonlevel") == 1 && PlayerPrefs.GetInt ("jellylevel") == 1 && PlayerPrefs.GetInt ("wrathlevel") == 1) {
			PlayerPrefs.SetInt ("froglevel", 0);
			PlayerPrefs.SetInt ("skeletonlevel", 0);
			PlayerPrefs.SetInt ("jellylevel", 0);
			PlayerPrefs.SetInt ("wrathlevel", 0);
		}
		if (PlayerPrefs.GetInt ("froglevel") == 1) {
			enemytypes.Remove ("frog");
		}
		if (PlayerPrefs.GetInt ("skeletonlevel") == 1) {
			enemytypes.Remove ("skeleton");
		}
		if (PlayerPrefs.GetInt ("jellylevel") == 1) {
			enemytypes.Remove ("jelly");
		}
		if (PlayerPrefs.GetInt ("wrathlevel") == 1) {
			enemytypes.Remove ("wrath");
		}
	}

	void levelselect() {

		if (enemytyptext.Contains("frog")) {
			// Adds an "s" for the plural and a rich text color tag for the dialogue box.
			enemytyptext = "<color=green>" + enemytyptext + "s</color>";
			levelnumber = 2;
			PlayerPrefs.SetInt ("froglevel", 1);
		} else if (enemytyptext.Contains("skeleton")) {
			enemytyptext = "<color=grey>" + enemytyptext + "s</color>";
			levelnumber = 1;
			PlayerPrefs.SetInt ("skeletonlevel", 1);
		} else if (enemytyptext.Contains("jelly")) {
			enemytyptext = "<color=magenta>" + enemytyptext + "s</color>";
			levelnumber = 3;
			PlayerPrefs.SetInt ("jellylevel", 1);
		} else if (enemytyptext.Contains("wrath")) {
			enemytyptext = "<color=teal>" + enemytyptext + "s</color>";
			levelnumber = 4;
			PlayerPrefs.SetInt ("wrathlevel", 1);
		}
	}
	void treasureselect() {
		// Each check matches the plain name; after it is wrapped in a color tag, the later checks
		// no longer match.
		if (treasuretypetext == "Emerald") {
			treasuretypetext = "<color=green>" + treasuretypetext + "</color>";
			treasurenumber = 1;
		}
		if (treasuretypetext == "Ruby") {
			treasuretypetext = "<color=red>" + treasuretypetext + "</color>";
			treasurenumber = 2;
		}
		if (treasuretypetext == "Sapphire") {
			treasuretypetext = "<color=blue>" + treasuretypetext + "</color>";
			treasurenumber = 3;
		}
		if (treasuretypetext == "Treasure") {
			treasuretypetext = "<color=yellow>" + treasuretypetext + "</color>";
			treasurenumber = 4;
		}
		if (treasuretypetext == "Wine") {
			treasuretypetext = "<color=brown>" + treasuretypetext + "</color>";
			treasurenumber = 5;
		}
		if (treasuretypetext == "Opals") {
			treasuretypetext = "<color=teal>" + treasuretypetext + "</color>";
			treasurenumber = 6;
		}
	}
	// Update is called once per frame
	void Update () {
		// Runs once per frame, so the gold drains a little each frame instead of all at once.
		if (Globals.GetComponent<Globals>().levelexp < 20 && changeGold == true) {
			exchangeGold ();
		}



	}

	void OnTriggerEnter2D(Collider2D other){
		// At levelexp 20 or more, any trigger contact, even one not from the player, starts the
		// boss fight.
		if (Globals.GetComponent<Globals>().levelexp < 20) {
			if (other.tag == "Player") {
				// With no gold she gives a quest and loads a level; otherwise she starts taking
				// gold.
				if (Globals.GetComponent<Globals> ().gold == 0) {
					changeGold = false;
				} else {
					changeGold = true;
				}
				//If the player has no gold the hag says "Go to the *random creature* and steal the *random treasure*" or one of the other random beginnings, otherwise she says a random quote

				if (Globals.GetComponent<Globals>().gold == 0) {
					//hag says go to random creature and steal random item
					StartCoroutine ("Hagloadlevel");
					textbox.SetActive (true);
					if (hagphrasebeginningtext == "Go to the") {
						hagtext.GetComponent<Text> ().text = hagphrasebeginningtext + " " + enemytyptext + " and steal  the " + treasuretypetext;
					} else if (hagphrasebeginningtext == "I will send you to the") {
						hagtext.GetComponent<Text> ().text = hagphrasebeginningtext + " " + enemytyptext + " to steal  the " + treasuretypetext;
					} else if (hagphrasebeginningtext == "The") {
						hagtext.GetComponent<Text> ().text = hagphrasebeginningtext + " " + enemytyptext + " are having a dinner party tonight, they will be off guard steal the " + treasuretypetext + " from them now!";

					}
				} else {
					// If the play DOES have gold then SHOW textbox  and say a random quote

					textbox.SetActive (true);
					hagtext.GetComponent<Text>().text = goldhagphrasestext;
					// The next quote is chosen ahead of time, so the following visit can show a
					// different line.
					goldhagphrasestext = goldhagphrases [UnityEngine.Random.Range (0, goldhagphrases.Length)];
				}


			}
		} else {
			//end game
			gameObject.tag = "Enemy";
			// Destroying this component leaves Enemy_v2 to run the boss behaviour.
			gameObject.GetComponent<Enemy_v2> ().enabled = true;
			gameObject.GetComponent<Animator> ().SetBool ("gold", false);
			Instantiate (GameObject.Find ("Spawns").GetComponent<SpawnPlayer> ().hagbossmusicintro);
			textbox.SetActive (false);
			Destroy (gameObject.GetComponent<Hag> ());


		}

	
			
			
	}
	IEnumerator Hagloadlevel() {
		GetComponent<Animator> ().SetBool ("gold", true);
		Globals.GetComponent<Globals>().move();
		// Populate the Lightning prefab
		if (!GameObject.Find ("lightning(Clone)")) {
			// Create a lightning instance with vector at the player
			Instantiate (lightning, new Vector3 (GameObject.Find ("player(Clone)").transform.position.x, GameObject.Find ("player(Clone)").transform.position.y, transform.position.z), transform.rotation);
			// Add a shake from the camerashake add method at 10 frames.Increments
			GetComponent<CameraShake> ().addShake (10);

		}
		//Wait 1 second
		yield return new WaitForSeconds (1);
		// Destroy the lightning
		Destroy (GameObject.Find ("lightning(Clone)"));
		// Unlike the door, no second beam is spawned if one already exists.
		if (!GameObject.Find ("beam(Clone)")) {
			Instantiate (beam, new Vector3 (GameObject.Find ("player(Clone)").transform.position.x, GameObject.Find ("player(Clone)").transform.position.y - 10, transform.position.z), transform.rotation);
		}
		// Add a shake from the camerashake add method at 1 frame.Increments
		GetComponent<CameraShake> ().addShake (1);
		// Wait 0.2 Seconds
		yield return new WaitForSeconds (0.2f);
		// Set a Player Preference Mainlightning to 1
		PlayerPrefs.SetInt ("mainlightning", 1);
		destroyall ();
		// Loads a random normal level, build index 2 to 11.
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.Random.Range (2, 12));
	}
	void exchangeGold() {
		GetComponent<Animator> ().SetBool ("gold", true);
		pendingGold = Globals.GetComponent<Globals> ().gold;
		tempHagGold = Globals.GetComponent<Globals> ().goldhag;
		//While the Players Gold amount is greater than Level Exp * level exp, move gold to the hag each frame
		if (Globals.GetComponent<Globals> ().gold > Globals.GetComponent<Globals> ().levelexp * Globals.GetComponent<Globals> ().levelexp) {
			// For example, targetgold 100 gives a step of 2 coins per frame. The step can
			// overshoot the threshold by up to step minus 1 coins.
			int convertgold = Mathf.RoundToInt (Globals.GetComponent<Globals> ().targetgold * 0.01f + 1.0f);
			Globals.GetComponent<Globals> ().gold = Globals.GetComponent<Globals> ().gold - convertgold;
			Globals.GetComponent<Globals> ().goldhag = Globals.GetComponent<Globals> ().goldhag + convertgold;
			//If the coin sound is not already playing
			if (!GameObject.Find ("newcoin (1)").GetComponent<AudioSource> ().isPlaying) {
				//Then play it once
				GameObject.Find ("newcoin (1)").GetComponent<AudioSource> ().Play ();
			}
		} else {
			// Hag Gold withrawal is te sum of the temporary hag gold in our level  + pending gold (all the gold we have placed into the hag GUI)
			Globals.GetComponent<Globals> ().goldhag = tempHagGold + pendingGold;
			//Save our hag gold to the PlayerPrefs
			PlayerPrefs.SetFloat ("goldhag", Globals.GetComponent<Globals> ().goldhag);
			// Coins are saved as 0, matching the gold being cleared below.
			PlayerPrefs.SetInt ("coins", 0);
			print ("Globals.GetComponent<Globals> ().goldhag");
			//Our Player Xp Bar in comparison to our Gold we ARE placing into the hag
			PlayerPrefs.SetFloat ("xpbar", Globals.GetComponent<Globals> ().expbarScale);
			PlayerPrefs.SetFloat ("goldProgress", Globals.GetComponent<Globals> ().goldProgress);
			PlayerPrefs.SetInt ("health", GameObject.Find ("player(Clone)").gameObject.GetComponent<Controls> ().health);

			PlayerPrefs.SetInt ("poison", Globals.GetComponent<Globals> ().poison);
			PlayerPrefs.SetInt ("invis", Globals.GetComponent<Globals> ().invispotion);
			//Finally set our gold to 0 and cease the exchange
			Globals.GetComponent<Globals> ().gold = 0;
			changeGold = false;
			// switch states
			GetComponent<Animator> ().SetBool ("gold", false);


			}

		}

	} 
