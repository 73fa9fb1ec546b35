/*
 * Holds run-wide player and game state in one object that DoorScript and Hag find by the name
 * "Globals"; they read and write gold, potions and levelexp here, and call move before leaving a
 * level.
 */
using UnityEngine;
using UnityEngine.UI;

public class Globals : MonoBehaviour {

	public bool enemyTurn;
	public bool shake;
	public int gold;
	public float playerX;
	public float playerY;
	public int steal = 5;
	public bool sneak;
	public int sneakattack = 10;
	public int poison = 3;
	public int levelexp = 1;
	public int potionsteal = 25;
	public int dodge = 25;
	public int invispotion = 1;
	public float goldhag;
	public float goldProgress;
	public float expbarScale;
	public bool GUIisTouched;
	public int levelloading;

	public int randomsteaing;
	public int goldstealrandom;
	public bool stun = true;

	public int critamount;
	public int stealamount;
	public int dodgeamount;

	public bool gameover;

	public bool stairload;

	/// <summary>
	/// Hag moves Mathf.RoundToInt(targetgold * 0.01 + 1) gold per frame; 100 gives 2.
	/// </summary>
	public int targetgold = 100;
	public bool evilstarstat;

	// Use this for initialization
	void Start () {
		// Hag keeps exchanging gold while gold exceeds levelexp squared, so 0 becomes 1.
		if (levelexp == 0) {
			levelexp = 1;
		}

	}
	
	// Update is called once per frame
	void Update () {
		

	}
	public void nomove () {
		// Not Touching the movement panels/buttons/GUI
		GUIisTouched = false;
	}
	public void move () {
		// Touching the Movement panels/GUI Components
		GUIisTouched = true;
	}
}
