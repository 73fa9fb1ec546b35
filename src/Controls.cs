/*
 * Drives the player through turn-based grid steps. While the player is idle, Update reads keyboard
 * or mouse direction, sets a target 16 units away on one axis, eases the player there, and hands
 * the turn to the enemies when it lands. A trigger contact with a Solid- or Enemy-tagged collider
 * marks the facing as blocked and sends the player back to where the step began. An enemy contact
 * during a step also runs sneakattack, which steals loot, lands a crit or deals a normal hit,
 * depending on stealth, owned items and random rolls. Shared stats live on the Globals component,
 * and run progress lives in PlayerPrefs: Start applies owned items from it and healthbar resets it
 * on death. Stealth is the alpha of the sprite material: stealth sets it to 0, Update lets it
 * creep back toward 0.5, unstealth sets it to 1, and several checks test that value.
 */
using UnityEngine;
using System.Collections;
using System.Runtime;
using System;
using UnityEngine.UI;

public class Controls : MonoBehaviour {

	/// <summary>
	/// Scene object named "Globals", found in Start. Its Globals component holds values shared with
	/// other scripts, such as gold, potion counts, chance percentages and the enemy-turn flag, so
	/// Start must run before any method here reads it.
	/// </summary>
	GameObject Globals;
	public GameObject Slash;
	public GameObject Shadow;
	public GameObject Dagger;
	public GameObject heartitem;
	public GameObject evilspirit;
	public GameObject blackhand;
    public Transform gameovercoin;
	public Camera camera;
	/// <summary>
	/// Units per second for the current step. Moving recomputes it each frame from the remaining
	/// distance, and Update sets it to zero whenever it reads new input.
	/// </summary>
	float speed = 0f;
	int turn = 0;
	float globalCoolDown = 1.0f;
	/// <summary>
	/// Holds one of "up", "down", "left" or "right". Inputs sets it, and Moving, CheckCollision,
	/// the arrival test and slash placement all compare against these exact strings, so any other
	/// value leaves the player unable to move.
	/// </summary>
	public string faceing = "right";
	public bool stealthed = true;
	/// <summary>
	/// Mouse direction from the player in degrees, measured clockwise from screen right, in the
	/// range 0 up to 360. Update recomputes it every frame before Inputs reads it.
	/// </summary>
	float angle;
	/// <summary>
	/// Destination coordinate on the facing axis only: a y value for up or down, an x value for
	/// left or right.
	/// </summary>
	float Target = 0;
	public bool coindrop = false;
	public bool move = false;
	public bool attack = false, attacked = false;
	/// <summary>
	/// Set by CheckCollision when a step meets a blocker. While it is true, Update pulls the player
	/// back to orginalPos and reads no new input.
	/// </summary>
	bool returnToPosistion = false;
	public bool stealthsprite = false;
	/// <summary>
	/// Where the current step started. It is refreshed on every idle frame and on arrival, and the
	/// bump return moves back to it.
	/// </summary>
	Vector3 orginalPos = new Vector3(0,0,0);
	/// <summary>
	/// Marks which facing the current contact blocks. Inputs clears all four at its start, and
	/// CheckCollision sets only the one matching faceing.
	/// </summary>
	bool blockedLeft = false, blockedRight = false,
	blockedUp = false, blockedDown = false;
	bool attackLeft = false, attackRight = false,
	attackUp = false, attackDown = false;

	/// <summary>
	/// Start raises this by one when the heart item is owned. The loot and heal checks compare
	/// health against the literals 3 and 4, not against this field.
	/// </summary>
	public int maxHealth = 3;
	public int health = 3;

	string collidedObject;
	/// <summary>
	/// Last trigger touched that is tagged Solid or Enemy. sneakattack acts on it. It is cleared
	/// after a normal hit and when a bump return finishes.
	/// </summary>
	Collider2D collidedEnemy;
	/// <summary>
	/// Integer part of the player's y. It is negated for sprite sorting so that objects lower on
	/// screen draw over higher ones.
	/// </summary>
	public int sortingOrder;

	SpriteRenderer sprite;

    public Transform coin;
    public Transform potion;
    public Transform Crit;
    public Transform slashed;
    public Transform dodge;
    public Transform blood;
    public Transform popuptext;
    public Transform popuptextoutline;
    public Transform invispotion;

    public Text gameover;

    int goldstealamount;

    public GameObject lightning;
    public GameObject beam;
    public GameObject landing;
    public GameObject gameovereffect;
    

    public bool stealthenemymove = false;


    public bool fading = false;
    public Material redflash;
    public Material greenflash;

    public AudioSource deathsound;

    bool audioplay = false;
   

    /// <summary>
    /// Mode selector for FadeTo: 1 fades, 2 restores full alpha, and any other value makes FadeTo
    /// do nothing.
    /// </summary>
    public int newfading = 0;

    public GameObject xpBar;

    /// <summary>
    /// Keeps maincountdown from starting its repeating game-over effect invocations more than once.
    /// </summary>
    public bool gameovertime = false;
   

	// Use this for initialization
	void Start () {
        // Runs once when the player spawns. It forces a garbage collection, unloads unused assets,
        // caps the frame rate at 60 and clears the per-run flags before any scene lookups.
        GC.Collect();
        Resources.UnloadUnusedAssets();
        Application.targetFrameRate = 60;
        audioplay = false;
        gameovertime = false;

        // When the mainlightning pref is 1, the arrival effect plays: landing 10 units below, beam
        // on the player, then lightningseconds swaps the beam for lightning. The pref is cleared
        // only when the loaded level is named Main, so other levels replay the effect on each
        // load.
        if (PlayerPrefs.GetInt("mainlightning") == 1)
        {
            Instantiate(landing, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 10, transform.position.z), transform.rotation);
            Instantiate(beam, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, transform.position.z), transform.rotation);
            StartCoroutine("lightningseconds");
            if (Application.loadedLevelName == "Main")
            {
                PlayerPrefs.SetInt("mainlightning", 0);
            }
        }

        // GameObject.Find matches exact, active object names and returns null otherwise, so these
        // objects must exist before Start or the chained GetComponent calls throw.
        camera = GameObject.Find("Main Camera(Clone)").GetComponent<Camera>();
		Globals = GameObject.Find ("Globals");
        Globals.GetComponent<Globals>().evilstarstat = false;
		sprite = GetComponent<SpriteRenderer> ();
		orginalPos = transform.position;
		// The player starts each level hidden: stealth sets the material alpha to 0 and flags
		// sneak in Globals.
		stealth();
        // Hides the GameOver UI with zero scale. maincountdown restores it to 1 on death.
        GameObject.Find("GameOver").transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        stealthenemymove = false;

        Globals.GetComponent<Globals>().gameover = false;
        // PlayerPrefs.GetInt returns 0 when the key is absent.
        health = PlayerPrefs.GetInt("health");

        coindrop = false;

        // Each owned item is stored as 1 in PlayerPrefs. For each one, the matching UI slot gets
        // the item sprite and a white tint, and some items also change stats or visuals.
        if (PlayerPrefs.GetInt("daggeritem") == 1)
        {
            Sprite sprite = Resources.Load("Ui/red_dagger", typeof(Sprite)) as Sprite;
            GameObject.Find("daggerui").transform.GetComponent<Image>().overrideSprite = sprite;
            GameObject.Find("daggerui").transform.GetComponent<Image>().color = Color.white;

            Sprite daggersprite = Resources.Load("Weapons/red_dagger_equip", typeof(Sprite)) as Sprite;
            GameObject.Find("dagger").GetComponent<SpriteRenderer>().sprite = daggersprite;
        }
        if (PlayerPrefs.GetInt("cloakitem") == 1)
        {
            Sprite sprite = Resources.Load("Ui/cloak", typeof(Sprite)) as Sprite;
            GameObject.Find("cloakui").transform.GetComponent<Image>().overrideSprite = sprite;
            GameObject.Find("cloakui").transform.GetComponent<Image>().color = Color.white;
 
            Animator animator = GameObject.Find("player(Clone)").GetComponent<Animator>();
            // The cloak swaps the player's whole animator controller for one loaded from
            // Resources.
            animator.runtimeAnimatorController = Resources.Load("Animator/Cloak") as RuntimeAnimatorController;

            // The dodge, steal and sneakattack bonuses add 25 to percentages that other code
            // compares against Random.Range(0,100), so each one adds 25 chances in 100.
            Globals.GetComponent<Globals>().dodge = Globals.GetComponent<Globals>().dodge + 25;
        }
        if (PlayerPrefs.GetInt("handitem") == 1)
        {
            Sprite sprite = Resources.Load("Ui/hand", typeof(Sprite)) as Sprite;
            GameObject.Find("handui").transform.GetComponent<Image>().overrideSprite = sprite;
            GameObject.Find("handui").transform.GetComponent<Image>().color = Color.white;

            Globals.GetComponent<Globals>().steal = Globals.GetComponent<Globals>().steal + 25;
        }
        if (PlayerPrefs.GetInt("heartitem") == 1)
        {
            Sprite sprite = Resources.Load("Ui/heartitem", typeof(Sprite)) as Sprite;
            GameObject.Find("heartui").transform.GetComponent<Image>().overrideSprite = sprite;
            GameObject.Find("heartui").transform.GetComponent<Image>().color = Color.white;
            // The heart item raises maxHealth and shows the extra heart sprite and its background.
            // Without the item, both are scaled to zero.
            maxHealth = maxHealth + 1;
            heartitem.transform.localScale = new Vector3(1f, 1f, 1f);
            GameObject.Find("life_bg (1)").transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (PlayerPrefs.GetInt("heartitem") == 0)
        {
            heartitem.transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("life_bg (1)").transform.localScale = new Vector3(0f, 0f, 0f);
        }
        if (PlayerPrefs.GetInt("crititem") == 1)
        {
            Sprite sprite = Resources.Load("Ui/crititem", typeof(Sprite)) as Sprite;
            GameObject.Find("spiritui").transform.GetComponent<Image>().overrideSprite = sprite;
            GameObject.Find("spiritui").transform.GetComponent<Image>().color = Color.white;

            Globals.GetComponent<Globals>().sneakattack = Globals.GetComponent<Globals>().sneakattack + 25;
        }

        // After deactivation, GameObject.Find can no longer locate YouWin, since Find returns only
        // active objects.
        GameObject.Find("YouWin").SetActive(false);
    }

    /// <summary>
    /// One-second delay before loading Main. Update starts it when the win pref is 1.
    /// </summary>
    IEnumerator wincountdown()
    {
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("Main");
    }

	/// <summary>
	/// Marks the current facing as blocked when the stored contact exists and is not tagged coins,
	/// then asks Update to return the player to orginalPos. With a valid facing, exactly one block
	/// flag is set, so any such contact triggers the return.
	/// </summary>
	public void CheckCollision(){
        if (collidedEnemy != null)
        {
            if (collidedEnemy.tag != "coins")
            {
                if (faceing == "left")
                {
                    blockedLeft = true;
                }
                if (faceing == "right")
                {
                    blockedRight = true;
                }
                if (faceing == "up")
                {
                    blockedUp = true;
                }
                if (faceing == "down")
                {
                    blockedDown = true;
                }

                if (blockedDown || blockedLeft || blockedRight || blockedUp)
                {
                    returnToPosistion = true;
                }
            }
        }
	}

	/// <summary>
	/// Update calls this only while the player is idle. It publishes the player's position to
	/// Globals, then reads input only at a time scale of exactly 1, so any other time scale freezes
	/// it. The direction checks run up, down, left, right, and each one overwrites the last, so
	/// when several directions are held the last match wins.
	/// </summary>
	public void Inputs(){
		blockedDown = false;
		blockedLeft = false;
		blockedRight = false;
		blockedUp = false;
		Globals.GetComponent<Globals>().playerX = transform.position.x;
		Globals.GetComponent<Globals>().playerY = transform.position.y;
		if (Time.timeScale == 1) {
			
			// && binds tighter than ||, so this is the key alone, or the left mouse button held
			// with the angle in range. For example, a mouse straight above the player gives angle
			// 270, which falls in 225 to 315.
			if (Input.GetKey ("up") || Input.GetMouseButton (0) && angle > 225 && angle < 315) {
				faceing = "up";
				move = true;
				if (!blockedUp) {
					// Update set orginalPos to the current position just before calling Inputs, so
					// this equals the current y plus 16. One step is 16 units on every axis.
					Target = orginalPos.y + 16;
				} else {
					Target = orginalPos.y + 4;
				}
                // A press on a GUI element cancels the move, but faceing and Target have already
                // been changed.
                if (Globals.GetComponent<Globals>().GUIisTouched)
                {
                    move = false;
                }
			}

			if (Input.GetKey ("down") || Input.GetMouseButton (0) && angle > 45 && angle < 135) {
				faceing = "down";
				move = true;
				if (!blockedDown) {
					Target = transform.position.y - 16;
				} else {
					Target = transform.position.y - 4;
				}
                if (Globals.GetComponent<Globals>().GUIisTouched)
                {
                    move = false;
                }
			}

			if (Input.GetKey ("left") || Input.GetMouseButton (0) && angle > 135 && angle < 225) {
				faceing = "left";
				// A negative x scale mirrors the sprite for left. The right branch restores scale
				// 1.
				transform.localScale = new Vector3 (-1, 1, 1);
				move = true;
				if (!blockedLeft) {
					Target = transform.position.x - 16;
				} else {
					Target = transform.position.x - 4;
				}
                if (Globals.GetComponent<Globals>().GUIisTouched)
                {
                    move = false;
                }
			}

			// Right covers the wrap-around at 0 degrees: above 315 or below 45.
			if (Input.GetKey ("right") || Input.GetMouseButton (0) && angle > 315 || Input.GetMouseButton (0) && angle < 45) {
				faceing = "right";
				transform.localScale = new Vector3 (1, 1, 1);
				move = true;
				if (!blockedRight) {
					Target = transform.position.x + 16;
				} else {
					Target = transform.position.x + 4;
				}
                if (Globals.GetComponent<Globals>().GUIisTouched)
                {
                    move = false;
                }
			}

            // f throws a poison potion through PotionThrowScript on the Pause object and uses one
            // charge. Without a charge, nothing happens.
            if (Input.GetKeyDown("f") && GameObject.Find("Globals").GetComponent<Globals>().poison > 0)
            {
                GameObject.Find("Pause").GetComponent<PotionThrowScript>().PotionThrow();
                GameObject.Find("Globals").GetComponent<Globals>().poison = GameObject.Find("Globals").GetComponent<Globals>().poison - 1;
            }
            // g adds 1000 gold directly to Globals.
            if (Input.GetKeyDown("g"))
            {
                Globals.GetComponent<Globals>().gold = Globals.GetComponent<Globals>().gold + 1000;
            }

            if (Input.GetKeyDown("v"))
            {
                goldcode();
            }
           
            // b adds levelexp times a roll of 1 to 199, then adds goldstealrandom on top. The
            // popup shows only the first amount.
            if (Input.GetKeyDown("b"))
            {
                int variablelevel = UnityEngine.Random.Range(1, 200);         
                Globals.GetComponent<Globals>().gold = Globals.GetComponent<Globals>().gold + Mathf.RoundToInt(Globals.GetComponent<Globals>().levelexp * (variablelevel));
                popuptext.GetComponent<TextMesh>().text = "+" + Mathf.RoundToInt(Globals.GetComponent<Globals>().levelexp * (variablelevel));
                popuptext.GetComponent<TextMesh>().color = Color.yellow;
                popuptextoutline.GetComponent<TextMesh>().text = "+" + Mathf.RoundToInt(Globals.GetComponent<Globals>().levelexp * (variablelevel));
                Color color = popuptextoutline.GetComponent<TextMesh>().color;
                color.r = 0.8f;
                color.b = 0f;
                color.g = 0.6f;
                popuptextoutline.GetComponent<TextMesh>().color = color;
                Globals.GetComponent<Globals>().gold = Globals.GetComponent<Globals>().gold + Globals.GetComponent<Globals>().goldstealrandom;
                Instantiate(coin, new Vector3(transform.position.x - 7, transform.position.y + 20, transform.position.z), transform.rotation);
                Instantiate(popuptext, new Vector3(transform.position.x, transform.position.y + 24, transform.position.z), transform.rotation);
                Instantiate(popuptextoutline, new Vector3(transform.position.x, transform.position.y + 24, transform.position.z), transform.rotation);
            }
            // h rolls the same loot table that a successful steal in sneakattack uses.
            if (Input.GetKeyDown("h"))
            {
                randomstealing();
                // randomsteaing is 0 to 99. Rolls 0 to 10 give poison (gold when poison is at 3),
                // 11 to 60 give gold, 61 to 80 give a heal (gold at the cap), and 81 to 99 give an
                // invisibility potion (gold when one is held). Example: a roll of 72 with the
                // heart item and health 2 heals to 3.
                if (Globals.GetComponent<Globals>().randomsteaing <= 10)
                {
                    if (Globals.GetComponent<Globals>().poison < 3)
                    {
                        poisoncode();
                    }
                    else if (Globals.GetComponent<Globals>().poison == 3)
                    {
                        goldcode();
                    }
                }
                else if (Globals.GetComponent<Globals>().randomsteaing > 10 && Globals.GetComponent<Globals>().randomsteaing <= 60)
                {
                    goldcode();
                }
                else if (Globals.GetComponent<Globals>().randomsteaing > 60 && Globals.GetComponent<Globals>().randomsteaing <= 80)
                {
                    // The caps are 3 without the heart item and 4 with it. Both pairs of checks
                    // run, but the pref holds a single value, so at most one pair can match.
                    if (health < 3 && PlayerPrefs.GetInt("heartitem") == 0)
                    {
                        healthcode();
                    }
                    else if (health == 3 && PlayerPrefs.GetInt("heartitem") == 0)
                    {
                        goldcode();
                    }
                    if (health < 4 && PlayerPrefs.GetInt("heartitem") == 1)
                    {
                        healthcode();
                    }
                    else if (health == 4 && PlayerPrefs.GetInt("heartitem") == 1)
                    {
                        goldcode();
                    }
                }
                else if (Globals.GetComponent<Globals>().randomsteaing > 80 && Globals.GetComponent<Globals>().randomsteaing <= 100)
                {
                    if (Globals.GetComponent<Globals>().invispotion < 1)
                    {
                        invispotioncode();
                    }
                    else if (Globals.GetComponent<Globals>().invispotion == 1)
                    {
                        goldcode();
                    }
                }
            }
		}
	}

    /// <summary>
    /// Moves toward Target on the facing axis by speed times deltaTime, then sets next frame's
    /// speed to 10 plus ten times the remaining distance. The first frame of a step moves 0,
    /// because Update zeroed speed, then sets speed to 10 + 16×10 = 170. At 60 fps the next frame
    /// covers about 2.8 units. The step slows as it closes in, and the floor of 10 lets MoveTowards
    /// land exactly on Target.
    /// </summary>
    public void Moving()
    {
		float distCovered = speed * Time.deltaTime;

		if(faceing == "up"){
			transform.position = Vector3.MoveTowards (transform.position, new Vector3(transform.position.x,Target,transform.position.z), distCovered);
				speed = 10 + (Target - transform.position.y) * 10;
		}

		if(faceing == "down"){
			transform.position = Vector3.MoveTowards (transform.position, new Vector3(transform.position.x,Target,transform.position.z), distCovered);
				speed = 10 + (transform.position.y - Target) * 10;
		}

		if(faceing == "left"){
			transform.position = Vector3.MoveTowards (transform.position, new Vector3(Target,transform.position.y,transform.position.z), distCovered);
				speed = 10 + (transform.position.x - Target) * 10;
		}	

		if(faceing == "right"){
			transform.position = Vector3.MoveTowards (transform.position, new Vector3(Target,transform.position.y,transform.position.z), distCovered);
				speed = 10 + (Target - transform.position.x) * 10;
		}
    }

    /// <summary>
    /// Coroutine. In mode 1, and only if fading is already true when it starts, it lerps the
    /// material alpha from its starting value toward aValue. t grows by deltaTime/aTime each frame,
    /// so aTime 0.5 at 60 fps takes about 30 frames. The RGB channels are forced to white.
    /// </summary>
    IEnumerator FadeTo(float aValue, float aTime)
    {
        if (newfading == 1)
        {
            // Mode 1 fades the material alpha toward aValue over aTime seconds while fading is
            // set; mode 2 snaps it back to full.
            Color color = transform.GetComponent<SpriteRenderer>().material.color;
            float alpha = color.a;
            if (fading == true)
            {
                for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
                {

                    Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
                    transform.GetComponent<SpriteRenderer>().material.color = newColor;
                    yield return null;
                    print("corotineishappening");

                }
            }
        }
        else if(newfading == 2)
        {
            Color tmp = GetComponent<SpriteRenderer>().material.color;
            tmp.a = 1f;
            GetComponent<SpriteRenderer>().material.color = tmp;
        }
    }

	/// <summary>
	/// Hides the player by setting material alpha to 0, tells Globals the player is sneaking, and
	/// stops stealth-enemy movement. The dodge effect spawns only when stealthsprite is set, which
	/// unstealth does, so it marks a return to stealth.
	/// </summary>
	public void stealth(){
		Color color = GetComponent<SpriteRenderer>().material.color;
		color.a = 0f;
		GetComponent<SpriteRenderer>().material.color = color;
		stealthed = true;
		Globals.GetComponent<Globals> ().sneak = true;
        stealthenemymove = false;
        if (stealthsprite)
        {
            Instantiate(dodge, transform.position, transform.rotation);
            stealthsprite = false;
        }
	}

	/// <summary>
	/// Reverse of stealth: full alpha, sneak off in Globals, stealth enemies allowed to move, and
	/// stealthsprite armed so the next stealth call spawns the dodge effect.
	/// </summary>
	public void unstealth(){
        stealthenemymove = true;
        Color color = GetComponent<SpriteRenderer>().material.color;
		color.a = 1f;
		GetComponent<SpriteRenderer>().material.color = color;
		stealthed = false;
		Globals.GetComponent<Globals> ().sneak = false;
		stealthsprite = true;
	}

	/// <summary>
	/// Stores the contact before CheckCollision reads it. Other tags leave collidedEnemy as it was,
	/// so CheckCollision then acts on any earlier contact still stored.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
        print(other.tag);
		if(other.tag == "Solid" || other.tag == "Enemy"){
			collidedEnemy = other;
		}
		CheckCollision ();
		// Touching an enemy during a step attacks it. CheckCollision has already set up the return
		// to orginalPos.
		if (move && other.tag == "Enemy") {
			sneakattack (collidedEnemy.gameObject);
		}
        // Touching the pedistal clone reveals the player and sets the animator's item parameter.
        if (other.name == "pedistal(Clone)")
        {
            unstealth();

            GetComponent<Animator>().SetBool("item", true);
        }
	}

    void randomstealing()
    {
        // The int overload of UnityEngine.Random.Range excludes its maximum, so rolls are 0 to 99
        // and the loot table's upper bound of 100 is never reached.
        Globals.GetComponent<Globals>().randomsteaing = UnityEngine.Random.Range(0, 100);
    }

    /// <summary>
    /// Adds a roll of 1 to 15 plus levelexp times a roll of 1 to 199, rounded. Example: levelexp 2,
    /// rolls 7 and 50 give 7 + 100 = 107 gold. The same two rolls build the popup text, so the
    /// popup shows the amount added.
    /// </summary>
    public void goldcode()
    {
        int variablelevel = UnityEngine.Random.Range(1, 200);
        
        int targetlevelrange = UnityEngine.Random.Range(1, 16);
        Globals.GetComponent<Globals>().gold = Globals.GetComponent<Globals>().gold + targetlevelrange + Mathf.RoundToInt(Globals.GetComponent<Globals>().levelexp * (variablelevel));
        // Text and colour are written to the popuptext and popuptextoutline references before
        // cloning, so each Instantiate copies the values just set.
        popuptext.GetComponent<TextMesh>().text = "+" + (targetlevelrange + Mathf.RoundToInt(Globals.GetComponent<Globals>().levelexp * (variablelevel)));
        popuptext.GetComponent<TextMesh>().color = Color.yellow;
        popuptextoutline.GetComponent<TextMesh>().text = "+" + (targetlevelrange + Mathf.RoundToInt(Globals.GetComponent<Globals>().levelexp * (variablelevel)));
        Color color = popuptextoutline.GetComponent<TextMesh>().color;
        color.r = 0.8f;
        color.b = 0f;
        color.g = 0.6f;
        popuptextoutline.GetComponent<TextMesh>().color = color;
        Instantiate(coin, new Vector3(transform.position.x - 7, transform.position.y + 20, transform.position.z), transform.rotation);
        Instantiate(popuptextoutline, new Vector3(transform.position.x, transform.position.y + 24, transform.position.z), transform.rotation);
        Instantiate(popuptext, new Vector3(transform.position.x, transform.position.y + 24, transform.position.z), transform.rotation);
        // Collider2D converts to false when null or destroyed. When present, the enemy switches to
        // its Goldflash material with _GoldFlash at 1.
        if (collidedEnemy)
        {
            collidedEnemy.GetComponent<SpriteRenderer>().material = collidedEnemy.GetComponent<Enemy_v2>().Goldflash;
            collidedEnemy.GetComponent<SpriteRenderer>().material.SetFloat("_GoldFlash", 1);
        }
    }

    /// <summary>
    /// Adds one poison charge up to a cap of 3. It enlarges the Potion UI icon to scale 6, and
    /// invisscaledown shrinks it back to 4.
    /// </summary>
    public void poisoncode()
    {
        if (Globals.GetComponent<Globals>().poison < 3)
        {
            popuptext.GetComponent<TextMesh>().text = "+" + 1;
            popuptext.GetComponent<TextMesh>().color = Color.green;
            popuptextoutline.GetComponent<TextMesh>().text = "+" + 1;
            Globals.GetComponent<Globals>().poison = Globals.GetComponent<Globals>().poison + 1;
            Color color = popuptextoutline.GetComponent<TextMesh>().color;
            color.r = 0f;
            color.b = 0f;
            color.g = 0.4666f;
            popuptextoutline.GetComponent<TextMesh>().color = color;
            GameObject.Find("Potion").transform.localScale = new Vector3(6, 6, 1);
            Instantiate(potion, new Vector3(transform.position.x - 7, transform.position.y + 10, transform.position.z), transform.rotation);
            Instantiate(popuptextoutline, new Vector3(transform.position.x, transform.position.y + 14, transform.position.z), transform.rotation);
            Instantiate(popuptext, new Vector3(transform.position.x, transform.position.y + 14, transform.position.z), transform.rotation);
            print("poisonitem");
        }
    }

    /// <summary>
    /// Has no cap check of its own. Its callers call it only when fewer than one invisibility
    /// potion is held.
    /// </summary>
    public void invispotioncode()
    {
        popuptext.GetComponent<TextMesh>().text = "+" + 1;
        popuptext.GetComponent<TextMesh>().color = Color.magenta;
        popuptextoutline.GetComponent<TextMesh>().text = "+" + 1;
        Color color = popuptextoutline.GetComponent<TextMesh>().color;
        color.r = 0.1333f;
        color.b = 0.2f;
        color.g = 0f;
        popuptextoutline.GetComponent<TextMesh>().color = color;
        GameObject.Find("Invispotion").transform.localScale = new Vector3(6, 6, 1);
        Globals.GetComponent<Globals>().invispotion = Globals.GetComponent<Globals>().invispotion + 1;
        Instantiate(invispotion, new Vector3(transform.position.x - 7, transform.position.y + 10, transform.position.z), transform.rotation);
        Instantiate(popuptextoutline, new Vector3(transform.position.x, transform.position.y + 14, transform.position.z), transform.rotation);
        Instantiate(popuptext, new Vector3(transform.position.x, transform.position.y + 14, transform.position.z), transform.rotation);
    }

    /// <summary>
    /// Adds one health with no cap. Its callers check the 3 or 4 cap first, and healthbar then
    /// shows the matching hearts.
    /// </summary>
    public void healthcode()
    {
        health = health + 1;
        popuptext.GetComponent<TextMesh>().text = "+" + 1;
        popuptextoutline.GetComponent<TextMesh>().text = "+" + 1;
        Instantiate(blood, new Vector3(transform.position.x - 7, transform.position.y + 20, transform.position.z), transform.rotation);
        popuptext.GetComponent<TextMesh>().color = Color.red;
        Color color = popuptextoutline.GetComponent<TextMesh>().color;
        color.r = 0.302f;
        color.b = 0f;
        color.g = 0f;
        popuptextoutline.GetComponent<TextMesh>().color = color;
        Instantiate(popuptext, new Vector3(transform.position.x, transform.position.y + 24, transform.position.z), transform.rotation);
        Instantiate(popuptextoutline, new Vector3(transform.position.x, transform.position.y + 24, transform.position.z), transform.rotation);
        print("healthrecieved");
    }

    /// <summary>
    /// Called every frame from Update. It shrinks the two potion icons by 0.5 per axis until they
    /// equal exactly (4,4,1), and the pause button by 0.05 until (2,2,1). From scale 6 a potion
    /// icon goes 5.5, 5, 4.5, 4, which takes four frames.
    /// </summary>
    public void invisscaledown()
    {
        if (GameObject.Find("Invispotion").transform.localScale == new Vector3(4, 4, 1))
        {
        }
        else
        {
            Vector3 currentScale = GameObject.Find("Invispotion").GetComponent<RectTransform>().localScale;
            currentScale.x = GameObject.Find("Invispotion").GetComponent<RectTransform>().localScale.x - 0.5f;
            GameObject.Find("Invispotion").GetComponent<RectTransform>().localScale = currentScale;
            Vector3 currentScale2 = GameObject.Find("Invispotion").GetComponent<RectTransform>().localScale;
            currentScale2.y = GameObject.Find("Invispotion").GetComponent<RectTransform>().localScale.y - 0.5f;
            GameObject.Find("Invispotion").GetComponent<RectTransform>().localScale = currentScale2;
        }

        if (GameObject.Find("Potion").transform.localScale == new Vector3(4, 4, 1))
        {
        }
        else
        {
            Vector3 currentScale = GameObject.Find("Potion").GetComponent<RectTransform>().localScale;
            currentScale.x = GameObject.Find("Potion").GetComponent<RectTransform>().localScale.x - 0.5f;
            GameObject.Find("Potion").GetComponent<RectTransform>().localScale = currentScale;
            Vector3 currentScale2 = GameObject.Find("Potion").GetComponent<RectTransform>().localScale;
            currentScale2.y = GameObject.Find("Potion").GetComponent<RectTransform>().localScale.y - 0.5f;
            GameObject.Find("Potion").GetComponent<RectTransform>().localScale = currentScale2;
        }
        if (GameObject.Find("PauseButton").transform.localScale == new Vector3(2, 2, 1))
        {
        }
        else
        {
            Vector3 currentScale = GameObject.Find("PauseButton").GetComponent<RectTransform>().localScale;
            currentScale.x = GameObject.Find("PauseButton").GetComponent<RectTransform>().localScale.x - 0.05f;
            GameObject.Find("PauseButton").GetComponent<RectTransform>().localScale = currentScale;
            Vector3 currentScale2 = GameObject.Find("PauseButton").GetComponent<RectTransform>().localScale;
            currentScale2.y = GameObject.Find("PauseButton").GetComponent<RectTransform>().localScale.y - 0.05f;
            GameObject.Find("PauseButton").GetComponent<RectTransform>().localScale = currentScale2;
        }
    }

	/// <summary>
	/// Acts on the collidedEnemy field and needs an Enemy_v2 on it. The first roll is a steal:
	/// stun, gold flash and loot. If that fails, a crit roll follows. Otherwise a normal hit lands.
	/// Damage depends on stealth and the dagger item. Nothing happens unless the time scale is
	/// exactly 1.
	/// </summary>
	public void sneakattack(GameObject _collidedEnemy){
		if (Time.timeScale == 1) {
			// The steal succeeds when steal exceeds a roll of 0 to 99. For example, steal 25
			// succeeds on rolls 0 to 24, which is 25 in 100. Poisoned enemies are always stolen
			// from.
			if (Globals.GetComponent<Globals>().steal > UnityEngine.Random.Range(0,100) || collidedEnemy.gameObject.GetComponent<Enemy_v2>().poisoncounter > 0) {
				collidedEnemy.gameObject.GetComponent<Animator>().SetBool("attack", false);
				collidedEnemy.gameObject.GetComponent<Enemy_v2>().stun = true;
				collidedEnemy.GetComponent<SpriteRenderer>().material = collidedEnemy.GetComponent<Enemy_v2>().Goldflash;
                collidedEnemy.GetComponent<SpriteRenderer>().material.SetFloat("_GoldFlash", 1);
                if (PlayerPrefs.GetInt("handitem") == 0)
                {

                }
                else if (PlayerPrefs.GetInt("handitem") == 1)
                {
                    // With the hand item, a black hand effect spawns 10 units above the player.
                    // Update destroys it half a second later.
                    Instantiate(blackhand, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 10, gameObject.transform.position.z), transform.rotation);
                }

                // Alpha exactly 1 means fully visible after unstealth, so a successful steal hides
                // the player again.
                if (GetComponent<SpriteRenderer>().material.color.a == 1)
                {
                    stealth();
                }
                // The steal count is written to PlayerPrefs immediately, so it survives a level
                // load. healthbar zeroes it on death.
                Globals.GetComponent<Globals>().stealamount = Globals.GetComponent<Globals>().stealamount + 1;
                PlayerPrefs.SetInt("stealamount", Globals.GetComponent<Globals>().stealamount);
                randomstealing();
                if (Globals.GetComponent<Globals>().randomsteaing <= 10)
                {
                    if (Globals.GetComponent<Globals>().poison < 3)
                    {
                        poisoncode();
                    }
                    else if (Globals.GetComponent<Globals>().poison == 3)
                    {
                        goldcode();
                    }
                }
                else if (Globals.GetComponent<Globals>().randomsteaing > 10 && Globals.GetComponent<Globals>().randomsteaing <= 60)
                {
                    goldcode();
                }
                else if (Globals.GetComponent<Globals>().randomsteaing > 60 && Globals.GetComponent<Globals>().randomsteaing <= 80)
                {
                    if (health < 3 && PlayerPrefs.GetInt("heartitem") == 0)
                    {
                        healthcode();
                    }
                    else if (health == 3 && PlayerPrefs.GetInt("heartitem") == 0)
                    {
                        goldcode();
                    }
                    if (health < 4 && PlayerPrefs.GetInt("heartitem") == 1)
                    {
                        healthcode();
                    }
                    else if (health == 4 && PlayerPrefs.GetInt("heartitem") == 1)
                    {
                        goldcode();
                    }
                }
                else if (Globals.GetComponent<Globals>().randomsteaing > 80 && Globals.GetComponent<Globals>().randomsteaing <= 100)
                {
                    if (Globals.GetComponent<Globals>().invispotion < 1)
                    {
                        invispotioncode();
                    }
                    else if (Globals.GetComponent<Globals>().invispotion == 1)
                    {
                        goldcode();
                    }
                }

            } else if(Globals.GetComponent<Globals>().sneakattack > UnityEngine.Random.Range(0,100)) {
                attack = true;
                // Crit damage: stealthed does 4 with the dagger and 3 without. Unstealthed does 3
                // and 2.
                if (stealthed) {
                    if (PlayerPrefs.GetInt("crititem") == 0)
                    {

                    }
                    else if (PlayerPrefs.GetInt("crititem") == 1)
                    {
                        Instantiate(evilspirit, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 10, gameObject.transform.position.z), transform.rotation);
                    }
                    if (PlayerPrefs.GetInt("daggeritem") == 1)
                    {
                        collidedEnemy.gameObject.GetComponent<Enemy_v2>().health = collidedEnemy.gameObject.GetComponent<Enemy_v2>().health - 4;
                        popuptext.GetComponent<TextMesh>().text = "-4 Crit";
                        popuptextoutline.GetComponent<TextMesh>().text = "-4 Crit";
                    }
                    else if (PlayerPrefs.GetInt("daggeritem") == 0 || !PlayerPrefs.HasKey("daggeritem"))
                    {
                        collidedEnemy.gameObject.GetComponent<Enemy_v2>().health = collidedEnemy.gameObject.GetComponent<Enemy_v2>().health - 3;
                        popuptext.GetComponent<TextMesh>().text = "-3 Crit";
                        popuptextoutline.GetComponent<TextMesh>().text = "-3 Crit";
                    }
                    collidedEnemy.gameObject.GetComponent<Enemy_v2>().stun = true;
					attacked = true;

                    // While evilstarstat is set, a stealthed hit keeps the player hidden.
                    // Otherwise the hit reveals the player.
                    if (!Globals.GetComponent<Globals>().evilstarstat)
                    {
                        unstealth();
                    }
					print("sneakattack");
				} else if (PlayerPrefs.GetInt("daggeritem") == 1) {
                    collidedEnemy.gameObject.GetComponent<Enemy_v2>().health = collidedEnemy.gameObject.GetComponent<Enemy_v2>().health - 3;
                    popuptext.GetComponent<TextMesh>().text = "-3 Crit";
                    popuptextoutline.GetComponent<TextMesh>().text = "-3 Crit";
                }
                else if (PlayerPrefs.GetInt("daggeritem") == 0 || !PlayerPrefs.HasKey("daggeritem")) {
                    collidedEnemy.gameObject.GetComponent<Enemy_v2>().health = collidedEnemy.gameObject.GetComponent<Enemy_v2>().health - 2;
                    popuptext.GetComponent<TextMesh>().text = "-2 Crit";
                    popuptextoutline.GetComponent<TextMesh>().text = "-2 Crit";
                }
                Instantiate(Crit, collidedEnemy.transform.position, transform.rotation);
                GetComponent<CameraShake>().addShake(1);
                popuptext.GetComponent<TextMesh>().color = Color.red;
                Color color = popuptextoutline.GetComponent<TextMesh>().color;
                color.r = 0.302f;
                color.b = 0f;
                color.g = 0f;
                popuptextoutline.GetComponent<TextMesh>().color = color;
                Instantiate(popuptext, new Vector3(collidedEnemy.transform.position.x - 11, collidedEnemy.transform.position.y + 24, collidedEnemy.transform.position.z), collidedEnemy.transform.rotation);
                Instantiate(popuptextoutline, new Vector3(collidedEnemy.transform.position.x - 11, collidedEnemy.transform.position.y + 24, collidedEnemy.transform.position.z), collidedEnemy.transform.rotation);
                // The enemy gets its normal material with _FlashAmount at 1, and
                // Enemy_v2.playercrit is set so enemy code can react to the crit.
                collidedEnemy.GetComponent<SpriteRenderer>().material = collidedEnemy.gameObject.GetComponent<Enemy_v2>().normalmat;
				collidedEnemy.GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount",1);
                Globals.GetComponent<Globals>().critamount = Globals.GetComponent<Globals>().critamount + 1;
                PlayerPrefs.SetInt("critamount", Globals.GetComponent<Globals>().critamount);
                collidedEnemy.gameObject.GetComponent<Enemy_v2>().playercrit = true;
			} else {
				// Normal hit: stealthed does 3 with the dagger and 2 without. Visible does 2 and
				// 1.
				attack = true;
				if (stealthed) {
                    if (PlayerPrefs.GetInt("daggeritem") == 1) {
                        collidedEnemy.gameObject.GetComponent<Enemy_v2>().health = collidedEnemy.gameObject.GetComponent<Enemy_v2>().health - 3;
                        popuptext.GetComponent<TextMesh>().text = "-3";
                        popuptextoutline.GetComponent<TextMesh>().text = "-3";
                    } else if (PlayerPrefs.GetInt("daggeritem") == 0 || !PlayerPrefs.HasKey("daggeritem")) {
                        collidedEnemy.gameObject.GetComponent<Enemy_v2>().health = collidedEnemy.gameObject.GetComponent<Enemy_v2>().health - 2;
                        popuptext.GetComponent<TextMesh>().text = "-2";
                        popuptextoutline.GetComponent<TextMesh>().text = "-2";
                    }
					collidedEnemy.gameObject.GetComponent<Enemy_v2>().stun = true;
					attacked = true;
                    if (!Globals.GetComponent<Globals>().evilstarstat)
                    {
                        unstealth();
                    }
					print("sneakattack");
				}
                else if (!stealthed) {
                    if (PlayerPrefs.GetInt("daggeritem") == 1) {
                        collidedEnemy.gameObject.GetComponent<Enemy_v2>().health = collidedEnemy.gameObject.GetComponent<Enemy_v2>().health - 2;
                        popuptext.GetComponent<TextMesh>().text = "-2";
                        popuptextoutline.GetComponent<TextMesh>().text = "-2";
                    } else if (PlayerPrefs.GetInt("daggeritem") == 0 || !PlayerPrefs.HasKey("daggeritem")) {
                        collidedEnemy.gameObject.GetComponent<Enemy_v2>().health = collidedEnemy.gameObject.GetComponent<Enemy_v2>().health - 1;
                        popuptext.GetComponent<TextMesh>().text = "-1";
                        popuptextoutline.GetComponent<TextMesh>().text = "-1";
                    }
                }
                Instantiate(slashed, collidedEnemy.transform.position, transform.rotation);
                GetComponent<CameraShake>().addShake(1);
                popuptext.GetComponent<TextMesh>().color = Color.white;
                Color color = popuptextoutline.GetComponent<TextMesh>().color;
                color.r = 0.25f;
                color.b = 0.25f;
                color.g = 0.25f;
                popuptextoutline.GetComponent<TextMesh>().color = color;
                Instantiate(popuptext, new Vector3(collidedEnemy.transform.position.x - 4, collidedEnemy.transform.position.y + 24, collidedEnemy.transform.position.z), collidedEnemy.transform.rotation);
                Instantiate(popuptextoutline, new Vector3(collidedEnemy.transform.position.x - 4, collidedEnemy.transform.position.y + 24, collidedEnemy.transform.position.z), collidedEnemy.transform.rotation);
                collidedEnemy.GetComponent<SpriteRenderer>().material = collidedEnemy.gameObject.GetComponent<Enemy_v2>().normalmat;
				collidedEnemy.GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount",1);
                // A normal hit clears any earlier crit mark on this enemy.
                if (collidedEnemy.gameObject.GetComponent<Enemy_v2>().playercrit)
                {
                    collidedEnemy.gameObject.GetComponent<Enemy_v2>().playercrit = false;
                }
                // Only the normal-hit path clears the contact here. After a steal or crit it stays
                // set until the bump return in Update clears it.
                collidedEnemy = null;

			}
		}
	}
    /// <summary>
    /// Spawns six game-over coins scattered around the player, each offset by an int roll of -20 to
    /// 19 on x and -10 to 9 on y.
    /// </summary>
    private void dropcoins()
    {
        Instantiate(gameovercoin, new Vector3(gameObject.transform.position.x + UnityEngine.Random.Range(-20, 20), gameObject.transform.position.y + UnityEngine.Random.Range(-10, 10), transform.position.z), transform.rotation);
        Instantiate(gameovercoin, new Vector3(gameObject.transform.position.x + UnityEngine.Random.Range(-20, 20), gameObject.transform.position.y + UnityEngine.Random.Range(-10, 10), transform.position.z), transform.rotation);
        Instantiate(gameovercoin, new Vector3(gameObject.transform.position.x + UnityEngine.Random.Range(-20, 20), gameObject.transform.position.y + UnityEngine.Random.Range(-10, 10), transform.position.z), transform.rotation);
        Instantiate(gameovercoin, new Vector3(gameObject.transform.position.x + UnityEngine.Random.Range(-20, 20), gameObject.transform.position.y + UnityEngine.Random.Range(-10, 10), transform.position.z), transform.rotation);
        Instantiate(gameovercoin, new Vector3(gameObject.transform.position.x + UnityEngine.Random.Range(-20, 20), gameObject.transform.position.y + UnityEngine.Random.Range(-10, 10), transform.position.z), transform.rotation);
        Instantiate(gameovercoin, new Vector3(gameObject.transform.position.x + UnityEngine.Random.Range(-20, 20), gameObject.transform.position.y + UnityEngine.Random.Range(-10, 10), transform.position.z), transform.rotation);
        
    }

	/// <summary>
	/// Called every frame. It maps health 0 to 4 onto four heart icons by scale, and values outside
	/// that range leave the icons as they were. Health 3 shows Life, Life (1) and Life (2). Health
	/// 2 hides Life, and health 1 shows only Life (2).
	/// </summary>
	public void healthbar(){
		if(health == 4){
            GameObject.Find("Life").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("Life (1)").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("Life (2)").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("Life (3)").transform.localScale = new Vector3(1, 1, 1);
        }
		if(health == 3){
            GameObject.Find("Life").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("Life (1)").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("Life (2)").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("Life (3)").transform.localScale = new Vector3(0, 0, 0);
        }
		if(health == 2){
            GameObject.Find("Life").transform.localScale = new Vector3(0, 0, 0);
            GameObject.Find("Life (1)").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("Life (2)").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("Life (3)").transform.localScale = new Vector3(0, 0, 0);
        }
		if(health == 1){
            GameObject.Find("Life").transform.localScale = new Vector3(0, 0, 0);
            GameObject.Find("Life (1)").transform.localScale = new Vector3(0, 0, 0);
            GameObject.Find("Life (2)").transform.localScale = new Vector3(1, 1, 1);
            GameObject.Find("Life (3)").transform.localScale = new Vector3(0, 0, 0);
        }
        if (health == 0)
        {
            GameObject.Find("Life").transform.localScale = new Vector3(0, 0, 0);
            GameObject.Find("Life (1)").transform.localScale = new Vector3(0, 0, 0);
            GameObject.Find("Life (2)").transform.localScale = new Vector3(0, 0, 0);
            GameObject.Find("Life (3)").transform.localScale = new Vector3(0, 0, 0);
        }
        // Because healthbar runs each frame, this block repeats on every frame while health stays
        // at 0 or below. coindrop limits the coins to one drop, the name lookup limits the death
        // sound to one instance, and audioplay and gameovertime inside maincountdown limit their
        // effects to once.
        if (health <= 0)
        {

            GetComponent<Animator>().SetBool("death", true);
            if (!coindrop)
            {
                dropcoins();
                coindrop = true;
            }

            // Setting GUIisTouched stops Update from reading input or moving the player after
            // death.
            Globals.GetComponent<Globals>().GUIisTouched = true;
            if (!GameObject.Find("deathsound(Clone)"))
            {
                Instantiate(deathsound);
            }
            // Resets the run's saved state: health back to 3, three poison charges, one
            // invisibility potion, and items, boss flags, counters and achievements zeroed.
            PlayerPrefs.SetInt("health", 3);
            Globals.GetComponent<Globals>().gameover = true;
            PlayerPrefs.SetInt("poison", 3);
            PlayerPrefs.SetInt("invis", 1);
            PlayerPrefs.SetInt("daggeritem", 0);
            PlayerPrefs.SetInt("heartitem", 0);
            PlayerPrefs.SetInt("crititem", 0);
            PlayerPrefs.SetInt("handitem", 0);
            PlayerPrefs.SetInt("cloakitem", 0);
            PlayerPrefs.SetInt("goldhag", 0);
            PlayerPrefs.SetInt("coins", 0);
            PlayerPrefs.SetInt("mainlightning", 0);
            PlayerPrefs.SetInt("coinachievement", 0);
            PlayerPrefs.SetInt("itemlevel", 0);
            PlayerPrefs.SetInt("placeholderachievement1", 0);
            PlayerPrefs.SetInt("placeholderachievement2", 0);
            PlayerPrefs.SetInt("placeholderachievement3", 0);
            PlayerPrefs.SetInt("placeholderachievement4", 0);
            PlayerPrefs.SetInt("placeholderachievement5", 0);
            PlayerPrefs.SetInt("placeholderachievement6", 0);
            PlayerPrefs.SetInt("placeholderachievement7", 0);
            PlayerPrefs.SetInt("placeholderachievement8", 0);
            PlayerPrefs.SetInt("skeletonboss", 0);
            PlayerPrefs.SetInt("frogboss", 0);
            PlayerPrefs.SetInt("jellyboss", 0);
            PlayerPrefs.SetInt("wrathboss", 0);
            PlayerPrefs.SetInt("stealamount", 0);
            PlayerPrefs.SetInt("critamount", 0);
            PlayerPrefs.SetInt("dodgeamount", 0);
            StartCoroutine("maincountdown");
        }
	}

    /// <summary>
    /// Waits 0.1 seconds, then clears the flash on the stored enemy if it still exists.
    /// </summary>
    IEnumerator waitonesecond()
    {

        yield return new WaitForSeconds(0.1f);
        if (collidedEnemy)
        {
            collidedEnemy.GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0);
        }
    }

    /// <summary>
    /// Continues the arrival effect started in Start. After 0.1 seconds it places lightning 8 units
    /// above the player and removes the beam, which also lets Update show the player's sprites
    /// again. After 0.2 more seconds it removes the lightning.
    /// </summary>
    IEnumerator lightningseconds()
    {

        yield return new WaitForSeconds(0.1f);
        Instantiate(lightning, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 8, transform.position.z), transform.rotation);
        Destroy(GameObject.Find("beam(Clone)"));
        yield return new WaitForSeconds(0.2f);
        Destroy(GameObject.Find("lightning(Clone)"));
    }

    /// <summary>
    /// Clones the game-over effect at the GameOver object's position and parents it to GuiCanvas
    /// while keeping its world position. As the first sibling it draws behind the canvas's other
    /// children, and its local scale is reset to 1 after parenting.
    /// </summary>
    void gameovereffectthing()
    {
        GameObject effect = Instantiate(gameovereffect, new Vector3(GameObject.Find("GameOver").gameObject.transform.position.x, GameObject.Find("GameOver").gameObject.transform.position.y,
            GameObject.Find("GameOver").gameObject.transform.position.z),
            GameObject.Find("GameOver").gameObject.transform.rotation);
        effect.transform.SetParent(GameObject.Find("GuiCanvas").transform, true);
        effect.transform.SetAsFirstSibling();
        effect.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Destroys one object named "GameOver 2(Clone)" on each call. maincountdown schedules it every
    /// 0.25 seconds, while new copies spawn every 0.1 seconds.
    /// </summary>
    void gameovereffectthingdelete()
    {
        Destroy(GameObject.Find("GameOver 2(Clone)"));
    }

    /// <summary>
    /// Runs one second after death. It keeps the level song object alive across the scene load,
    /// switches its clip to SpawnPlayer's itemlevelclip and plays it once. It then shows the
    /// GameOver UI and starts the repeating effect. After four more seconds it resets a few prefs
    /// and loads Main, about five seconds after death.
    /// </summary>
    IEnumerator maincountdown()
    {
        yield return new WaitForSeconds(1f);
        if (GameObject.Find("level1songsource(Clone)"))
        {
            DontDestroyOnLoad(GameObject.Find("level1songsource(Clone)"));
            GameObject.Find("level1songsource(Clone)").GetComponent<AudioSource>().clip = GameObject.Find("Spawns").GetComponent<SpawnPlayer>().itemlevelclip;
            if (!audioplay)
            {
                GameObject.Find("level1songsource(Clone)").GetComponent<AudioSource>().Play();
                audioplay = true;
            }
        }

        GameObject.Find("GameOver").transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        if (!gameovertime)
        {
            InvokeRepeating("gameovereffectthing", 0f, 0.1f);
            InvokeRepeating("gameovereffectthingdelete", 0f, 0.25f);
            gameovertime = true;
        }
        yield return new WaitForSeconds(4);
        Globals.GetComponent<Globals>().gameover = true;
        PlayerPrefs.SetInt("poison", 3);
        PlayerPrefs.SetInt("invis", 1);
        PlayerPrefs.SetInt("daggeritem", 0);
        PlayerPrefs.SetInt("cloakitem", 0);
        Application.LoadLevel("Main");
    }

    /// <summary>
    /// Sets the shadow colour from the player's material colour. Below alpha 0.5 the shadow gets
    /// alpha minus 0.25, so 0.4 gives 0.15. At exactly 1 it gets 0.5. Alphas from 0.5 up to just
    /// under 1 leave the shadow unchanged.
    /// </summary>
    void shadowalpha()
    {
        if (GetComponent<SpriteRenderer>().material.color.a < 0.5f)
        {
            Color color = GetComponent<SpriteRenderer>().material.color;
            color.a = color.a - 0.25f;
            Shadow.GetComponent<SpriteRenderer>().color = color;
        }
        else if (GetComponent<SpriteRenderer>().material.color.a == 1)
        {
            Color color = GetComponent<SpriteRenderer>().material.color;
            color.a = 0.5f;
            Shadow.GetComponent<SpriteRenderer>().color = color;
        }
    }

    /// <summary>
    /// Sets the XP bar's x scale, where 3 means full. At level 1 the scale is goldhag×3/targetgold,
    /// so 50 of 100 gives 1.5. At later levels the formula works out to (2·goldhag −
    /// targetgold)/targetgold×3, which is 0 at half of targetgold (the previous threshold) and 3 at
    /// targetgold.
    /// </summary>
    public void xpbar()
    {
        xpBar = GameObject.Find("xpBar");
        if (Globals.GetComponent<Globals>().levelexp == 1)
        {
            Globals.GetComponent<Globals>().expbarScale = Globals.GetComponent<Globals>().goldhag * (3.0f) / Globals.GetComponent<Globals>().targetgold;
        }
        else
        {
            Globals.GetComponent<Globals>().expbarScale = (Globals.GetComponent<Globals>().goldhag - (Globals.GetComponent<Globals>().targetgold - Globals.GetComponent<Globals>().goldhag)) / Globals.GetComponent<Globals>().targetgold * (3.0f);
        }

        float newscale;
        if(Globals.GetComponent<Globals>().expbarScale < 3.0f)
        {
            newscale = Globals.GetComponent<Globals>().expbarScale;
        }
        else
        {
            // A scale of 3 or more is shown as an empty bar.
            newscale = 0;
        }

        xpBar.GetComponent<RectTransform>().localScale = new Vector3(newscale, 
            xpBar.GetComponent<RectTransform>().localScale.y, xpBar.GetComponent<RectTransform>().localScale.z);
        // Levelling up adds one level and doubles the gold target, at most once per frame. For
        // example, a target of 100 becomes 200.
        if (Globals.GetComponent<Globals>().goldhag >= Globals.GetComponent<Globals>().targetgold)
        {
            Globals.GetComponent<Globals>().levelexp = Globals.GetComponent<Globals>().levelexp + 1;
            Globals.GetComponent<Globals>().targetgold = Globals.GetComponent<Globals>().targetgold * 2;
        }
    }

	// Update is called once per frame
	void Update () {
        // Runs every frame in this order: win check, effect visibility and cleanup, a pending
        // slash, HUD updates, the no-enemy check, alpha and flash decay, the mouse angle, sorting,
        // idle input, movement, arrival, bump return, and finally healthbar. The win pref is reset
        // before the coroutine starts so Main is loaded only once.
        if (PlayerPrefs.GetInt("win") == 1)
        {
            PlayerPrefs.SetInt("win", 0);
            StartCoroutine("wincountdown");
        }
        // While the arrival beam exists, the player, shadow and heart sprites are hidden.
        if (GameObject.Find("beam(Clone)"))
        {
            Shadow.GetComponent<SpriteRenderer>().enabled = false;
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            heartitem.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            Shadow.GetComponent<SpriteRenderer>().enabled = true;
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
            heartitem.GetComponent<SpriteRenderer>().enabled = true;
        }

        // Schedules destruction of the spawned crit and steal effects after 1 and 0.5 seconds.
        if (GameObject.Find("evilspirititem(Clone)"))
        {
            Destroy(GameObject.Find("evilspirititem(Clone)"), 1);
        }
        if (GameObject.Find("blackhand(Clone)"))
        {
            Destroy(GameObject.Find("blackhand(Clone)"), 0.5f);
        }

        // Consumes the attack flag set by sneakattack. It spawns one slash rotated and offset for
        // the current facing, red with the dagger and green without.
        if (attack) {
			if (PlayerPrefs.GetInt("daggeritem") == 1) {
				Slash.GetComponent<SpriteRenderer> ().color = Color.red;
			} else if (PlayerPrefs.GetInt ("daggeritem") == 0) {
				Slash.GetComponent<SpriteRenderer> ().color = Color.green;
			}
			GetComponent<Animator> ().SetBool ("attack", true);
			if (faceing == "up") {
				Instantiate (Slash, new Vector2 (transform.position.x, transform.position.y + 8), Quaternion.Euler (0f, 0f, 90f));
			}
			if (faceing == "down") {
				Instantiate (Slash, new Vector2 (transform.position.x, transform.position.y - 16), Quaternion.Euler (0f, 0f, -90f));
			}
			if (faceing == "left") {
				Instantiate (Slash, new Vector2 (transform.position.x - 8, transform.position.y), Quaternion.Euler (0f, 0f, 180f));
			}
			if (faceing == "right") {
				Instantiate (Slash, new Vector2 (transform.position.x + 16, transform.position.y - 8), Quaternion.Euler (0f, 0f, 0f));
			}
			attack = false;
		}
        
        xpbar();
        invisscaledown();
        shadowalpha();


        // With no Enemy-tagged objects left, enemyTurn is cleared so play does not wait on
        // enemies.
        if (GameObject.FindGameObjectsWithTag("Enemy").Length < 1)
        {
            Globals.GetComponent<Globals>().enemyTurn = false;
        }
        

		 // Moves the hidden player back toward partial visibility. At +0.005 per frame, alpha goes
		 // from 0 to 0.5 in about 100 frames, roughly 1.7 seconds at 60 fps, then stops.
		 if (GetComponent<SpriteRenderer>().material.color.a < 0.5f) {
            Color oldColor = GetComponent<SpriteRenderer>().material.color;
            oldColor.a = oldColor.a + 0.005f;
            GetComponent<SpriteRenderer>().material.color = oldColor;
		} 
		// Fades the player's flash parameters by 0.03 per frame while they are in (0, 1]. Starting
		// from 1, 34 frames bring it to -0.02, which ends the fade.
		if (gameObject.GetComponent<SpriteRenderer>().material.GetFloat("_FlashAmount") <= 1 && gameObject.GetComponent<SpriteRenderer>().material.GetFloat("_FlashAmount") > 0) {
			float amount = gameObject.GetComponent<SpriteRenderer>().material.GetFloat("_FlashAmount");
			amount -= 0.03f;
			gameObject.GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount",amount);
		}
		if (gameObject.GetComponent<SpriteRenderer>().material.GetFloat("_RedFlash") <= 1 && gameObject.GetComponent<SpriteRenderer>().material.GetFloat("_RedFlash") > 0) {
			float amount = gameObject.GetComponent<SpriteRenderer>().material.GetFloat("_RedFlash");
			amount -= 0.03f;
			gameObject.GetComponent<SpriteRenderer>().material.SetFloat("_RedFlash",amount);
		}


		// Clears the attack bool once the Attack state is playing, so the animation runs once per
		// slash.
		if (GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Attack")) {
			GetComponent<Animator> ().SetBool ("attack", false);
		}

		// The mouse position converted to world space, minus the player's position, then
		// normalised. Atan2 gives counter-clockwise degrees.
		Vector2 dir = new Vector2 (camera.ScreenToWorldPoint(Input.mousePosition).x,camera.ScreenToWorldPoint(Input.mousePosition).y) - new Vector2 (transform.position.x,transform.position.y);
		dir.Normalize();
		angle = Mathf.Atan2 (dir.y,dir.x) * Mathf.Rad2Deg;
		if (angle < 0) {
			angle = 360 + angle;
		}
		// Flipping to clockwise matches the ranges in Inputs. For example, mouse below the player:
		// -90, then 270, then 90, which is "down".
		angle = 360 - angle;
		// Sorting order follows negated y. The dagger sits 10 layers above the body and the heart
		// item 5 above, so both draw over the player.
		sortingOrder = (int)transform.position.y;
		Shadow.GetComponent<SpriteRenderer> ().sortingOrder = -sortingOrder;
		Dagger.GetComponent<SpriteRenderer> ().sortingOrder = -sortingOrder + 10;
		heartitem.GetComponent<SpriteRenderer> ().sortingOrder = -sortingOrder + 5;
		sprite.sortingOrder = -sortingOrder;


		// New input is read only when the player is not stepping, not returning from a bump, and
		// not touching the GUI. orginalPos is refreshed first, because Inputs builds Target from
		// it.
		if (!move && !returnToPosistion && !Globals.GetComponent<Globals>().GUIisTouched) {
			orginalPos = transform.position;
			Inputs ();
			speed = 0f;
		}
		 
        // The walk animation plays only while no attack animation is set.
        if (move && !Globals.GetComponent<Globals>().GUIisTouched)
        {
			if(!GetComponent<Animator> ().GetBool ("attack")){
				GetComponent<Animator> ().SetBool ("walk", true);
			}

			Moving ();
		} else {
			GetComponent<Animator> ().SetBool ("walk", false);
		}

		// These debug lines, one for each blocked direction, help check collision flags.
		if (blockedLeft) {
			Debug.DrawLine (new Vector3 (transform.position.x, transform.position.y - 8, transform.position.z), new Vector3 (transform.position.x - 16, transform.position.y - 8, transform.position.z), Color.magenta);
		}
		if (blockedRight) {
			Debug.DrawLine (new Vector3 (transform.position.x, transform.position.y - 8, transform.position.z), new Vector3 (transform.position.x + 16, transform.position.y - 8, transform.position.z), Color.red);
		}
		if (blockedUp) {
			Debug.DrawLine (new Vector3 (transform.position.x, transform.position.y - 8, transform.position.z), new Vector3 (transform.position.x, transform.position.y + 8, transform.position.z), Color.green);
		}
		if (blockedDown) {
			Debug.DrawLine (new Vector3 (transform.position.x, transform.position.y - 8, transform.position.z), new Vector3 (transform.position.x, transform.position.y - 24, transform.position.z), Color.blue);
		}
			// MoveTowards lands exactly on its target, so exact equality on the facing's axis ends
			// the step. The player's step is then over and the turn passes to the enemies.
			if((faceing == "left" || faceing == "right") && transform.position == new Vector3(Target,transform.position.y,transform.position.z) && move || 
			   (faceing == "up" || faceing == "down") && transform.position == new Vector3(transform.position.x,Target,transform.position.z) && move){
				// Arrival ends the step, records the new start point and hands the turn to the
				// enemies.
				orginalPos = transform.position;
				move = false;
	            Globals.GetComponent<Globals>().enemyTurn = true;
			}

			// The bump return moves at 0.5 units per frame, so 16 units take 32 frames. On arrival
			// the contact is cleared.
			if (returnToPosistion) {
				move = false;
				transform.position = Vector3.MoveTowards (transform.position, orginalPos, 0.5f);
				if (transform.position == orginalPos) {
					if (attacked) {
						attacked = false;
					}
                    collidedEnemy = null;
					returnToPosistion = false;
					// A visible player hands the turn to the enemies on the first bump. A
					// stealthed player keeps the turn on the first bump and hands it over on the
					// second, and the counter then resets to 0.
					if (turn > 0 || !stealthed) {
						turn = 0;
						Globals.GetComponent<Globals>().enemyTurn = true;
					} else {
						turn = turn + 1;
					}
				}
			}
			// Runs last, so health changes from this frame's hits are reflected immediately,
			// including the death sequence.
			healthbar ();
	}
}
