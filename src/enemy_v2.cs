/*
 * Drives one enemy that takes a 16-unit step whenever the shared Globals object flags an enemy
 * turn. Update picks the direction, which is random while the player sneaks and otherwise toward
 * the player's stored position, and Moving eases the enemy there over the following frames.
 * OnTriggerEnter2D cuts a step short when it hits a wall, an enemy or the player, and a player hit
 * queues an attack that the next Update resolves as either a dodge or one point of damage.
 * Projectile hits poison and stun the enemy. When health drops below 1, the enemy spawns drops,
 * records boss kills in PlayerPrefs and removes itself. After each finished step a short countdown
 * clears Globals.enemyTurn.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Enemy_v2 : MonoBehaviour {
	public float maxHealth = 3;
	public float health = 3;
	public GameObject Slash;
	public GameObject healthBar;
	public GameObject healthBarBG;
	public int sortingOrder;
	public GameObject Shadow;
	public bool stun;
	/// <summary>
	/// Falls by 0.1 per frame from 1 after a step ends, so the turn is handed back after about ten
	/// frames; it is then reset to 1.
	/// </summary>
	public float waitasec = 1;
	public GameObject coindrop;
	/// <summary>
	/// Remaining poison ticks: a projectile sets this to 2, and each enemy turn with ticks left
	/// removes one tick and up to one health point.
	/// </summary>
	public float poisoncounter;
	/// <summary>
	/// Direction of the current step, as one of the strings in texts; an empty string means stay
	/// put or return to originalPos.
	/// </summary>
	private string faceing = "right";
	public float enemytype;
	/// <summary>
	/// Grows by 2 on each enemy turn spent waiting, and the enemy only steps once it exceeds
	/// enemytype. With enemytype 2, turn goes 0, 2, 4 and the enemy steps on every third turn.
	/// </summary>
	public float turn;
	GameObject Globals;
	Collider2D collidedEnemy;
	bool move;
	/// <summary>
	/// True from the start of a step until the turn is handed back, so no second step starts within
	/// the same enemy turn.
	/// </summary>
	public bool rdytomove;
	float speed;
	Vector3 targetPos = new Vector3(0,0,0);
	Vector3 originalPos = new Vector3(0,0,0);
	Vector3 fixPos = new Vector3 (0, 0, 0);
	/// <summary>
	/// Directions still open for the next choice. A hit on a wall or enemy removes the blocked one,
	/// and the list is refilled right after each choice.
	/// </summary>
	public List<string> texts = new List<string>() { "up","left","right","down"};
	SpriteRenderer sprite;
	bool attack;
	public Material Greenflash;
	public Material normalmat;
	public Material Goldflash;
	public Material Redflash;
	public GameObject blood;
	public GameObject gib;
	/// <summary>
	/// When this is true at death, the enemy leaves a gib and its whole GameObject is destroyed. A
	/// poison tick clears it, so a poison kill never gibs.
	/// </summary>
	public bool playercrit;
	public GameObject youwin;
	//Sound
	public AudioSource enemydeathsound;



	// Use this for initialization
	void Start () {
		

		
		sprite = GetComponent<SpriteRenderer>();
		Globals = GameObject.Find("Globals");

		// originalPos is also where a blocked step returns to.
		originalPos = transform.position;
		targetPos = transform.position;
	}

	/// <summary>
	/// Sets the green flash to full (Update fades it), then shows "Poisoned" by editing the
	/// player's popup template and cloning it 18 units left and 14 up.
	/// </summary>
	void greenflash()
	{

		GetComponent<SpriteRenderer>().material = Greenflash;
		
		GetComponent<SpriteRenderer>().material.SetFloat("_GreenFlash",1);
		var popuptext = GameObject.Find("player(Clone)").GetComponent<Controls>().popuptext;
		popuptext.GetComponent<TextMesh>().color = Color.green;
		popuptext.GetComponent<TextMesh>().text = "Poisoned";


		Instantiate(GameObject.Find("player(Clone)").GetComponent<Controls>().popuptext,new Vector3(transform.position.x-18f,transform.position.y+14f,transform.position.z), transform.rotation);

	}

	// Update is called once per frame
	void Update () {
		
		if(GetComponent<Enemy_v2>().enabled)
		{
		GameObject lightningb;
		// Clearing the bool once Attack is playing keeps the animator from going back into Attack.
		AnimatorStateInfo currentState = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0); 
		if(currentState.IsName("Attack"))
		{
			GetComponent<Animator>().SetBool("attack",false);
		}
		// Lower y draws in front: y 40.5 gives sprite order -39, while y 20 gives -19.
		sortingOrder = (int)transform.position.y -1;
		sprite.sortingOrder = -sortingOrder;
		Shadow.GetComponent<SpriteRenderer>().sortingOrder = -sortingOrder;
		// Set by OnTriggerEnter2D when a step runs into the player; it is resolved once here and
		// then cleared.
		if(attack)
		{
			// The int Random.Range returns 0 to 99, so dodge works as a percent chance: dodge 25
			// dodges on rolls 0 to 24.
			if(Globals.GetComponent<Globals>().dodge>Random.Range(0,100))
			{
				print("dodge");
				collidedEnemy.GetComponent<Controls>().popuptext.GetComponent<TextMesh>().text = "Dodge";
				collidedEnemy.GetComponent<Controls>().popuptext.GetComponent<TextMesh>().color = Color.magenta;
				Instantiate(collidedEnemy.GetComponent<Controls>().popuptext,new Vector3(collidedEnemy.transform.position.x-10,collidedEnemy.transform.position.y+14,collidedEnemy.transform.position.z), collidedEnemy.transform.rotation);
				collidedEnemy.GetComponent<Controls>().stealth();
				Globals.GetComponent<Globals>().dodgeamount = Globals.GetComponent<Globals>().dodgeamount + 1;
				PlayerPrefs.SetInt("dodgeamount", Globals.GetComponent<Globals>().dodgeamount);

			}
			else
			{
				collidedEnemy.gameObject.GetComponent<Controls>().health = collidedEnemy.gameObject.GetComponent<Controls>().health -1;
				GameObject.Find("player(Clone)").GetComponent<SpriteRenderer>().material  = GameObject.Find("player(Clone)").GetComponent<Controls>().redflash;
				GameObject.Find("player(Clone)").GetComponent<SpriteRenderer>().material.SetFloat("_RedFlash",1f);
				if(this.name == "Hag(Clone)")
				{
					lightningb = Instantiate(GameObject.Find("player(Clone)").GetComponent<Controls>().lightning, new Vector3(GameObject.Find("player(Clone)").transform.position.x, GameObject.Find("player(Clone)").transform.position.y, GameObject.Find("player(Clone)").transform.position.z), GameObject.Find("player(Clone)").transform.rotation);
					Destroy(lightningb, 0.5f);
				}
				
			}
			GetComponent<Animator>().SetBool("attack", true);
			attack = false;
		}
		// The bars are hidden at full health. Otherwise they are shown at 0.1 height, and
		// healthbar narrows the front bar, e.g. health 2 of 3 gives width 0.67.
		if(health == maxHealth)
		{
			healthBar.transform.localScale = new Vector3(0,0,0);
			healthBarBG.transform.localScale = new Vector3(0,0,0);
		}
		else
		{
			healthBar.transform.localScale = new Vector3(1f,0.1f,1);
			healthBarBG.transform.localScale = new Vector3(1f,0.1f,1);
		}
		if(health > 1f ||health == 1f)
		{
			healthbar();
		}
		
		// Each flash fades by 0.03 per frame, so a flash set to 1 is gone after 34 frames.
		if(GetComponent<SpriteRenderer>().material.GetFloat("_FlashAmount")>0)
		{
		float flashammount = GetComponent<SpriteRenderer>().material.GetFloat("_FlashAmount");
		flashammount -= 0.03f;
		GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", flashammount);
		}
		if(GetComponent<SpriteRenderer>().material.GetFloat("_GoldFlash")>0)
		{
		float goldflashammount = GetComponent<SpriteRenderer>().material.GetFloat("_GoldFlash");
		goldflashammount -= 0.03f;
		GetComponent<SpriteRenderer>().material.SetFloat("_GoldFlash",goldflashammount);
		}
		if(GetComponent<SpriteRenderer>().material.GetFloat("_GreenFlash")>0)
		{
			float greenflashammount = GetComponent<SpriteRenderer>().material.GetFloat("_GreenFlash");
			greenflashammount -= 0.03f;
			GetComponent<SpriteRenderer>().material.SetFloat("_GreenFlash",greenflashammount);
		}
		// The move and rdytomove checks stop a new step from starting while a step or the
		// hand-back countdown is still running.
		if(Globals.GetComponent<Globals>().enemyTurn && !move && !rdytomove)
		{
			
			// With counter 2 and health 3, the first tick leaves counter 1 and health 2, and the
			// second leaves counter 0 and health 1. The last health point is only taken when the
			// counter reaches 1 with health already at 1. Setting stun makes the enemy skip its
			// step this turn.
			if(poisoncounter > 0)
			{
				playercrit = false;
				stun = true;
				greenflash();
				poisoncounter -=1;
				if(health>1)
				{
				health -= 1;
				}
				if(poisoncounter == 1)
				{
					greenflash();
					if(health==1)
					{
						health -= 1;
					}
				}
				
				
			}
			if(!stun)
			{

			originalPos = transform.position;
			targetPos = transform.position;
					
				
				if(turn > enemytype)
				{
					turn = 0;
					if(Globals.GetComponent<Globals>().sneak)
					{
					faceing = texts[Random.Range(0,texts.Count)];
					texts = new List<string>() { "up","left","right","down" };
					}
					else
					{
					
						// The chase prefers right, then left, up and down, each only if it was not
						// blocked on the last step. If none applies, a random open direction is
						// used.
						if(Globals.GetComponent<Globals>().playerX > transform.position.x && texts.Contains("right")) {faceing = "right";}
						else if(Globals.GetComponent<Globals>().playerX < transform.position.x && texts.Contains("left")) {faceing = "left";}
						else if(Globals.GetComponent<Globals>().playerY > transform.position.y && texts.Contains("up")) {faceing = "up";}
						else if(Globals.GetComponent<Globals>().playerY < transform.position.y && texts.Contains("down")) {faceing = "down";}
						else
						{
							faceing = texts[Random.Range(0,texts.Count)];
						}

					texts = new List<string>() { "up","left","right","down" };

					}

				}
				else
				{
					// A waiting turn ends its step at once, because the target is the current
					// spot.
					faceing = string.Empty;
					targetPos = this.transform.position;
					turn += 2;
				}
			}
			else
			{
				// A stunned enemy skips this turn and the stun wears off; turn is reset so the
				// enemy waits its full count again.
				turn = 0;
				stun = false;
				faceing = string.Empty;
				targetPos = this.transform.position;
			}
			// Left and right also mirror the sprite through its x scale.
			if(faceing == "up")
			{
				targetPos.y = transform.position.y+16;
			}
			if(faceing == "down")
			{
				targetPos.y = transform.position.y-16;
			}
			if(faceing == "left")
			{
				transform.localScale = new Vector3(-1,1,1);
				targetPos.x = transform.position.x-16;
			}
			if(faceing == "right")
			{
				transform.localScale = new Vector3(1,1,1);
				targetPos.x = transform.position.x+16;
			}
			move = true;
			rdytomove = true;
		}
		if(health<1)
		{
			this.tag = "Untagged";
			GetComponent<Animator>().SetBool("attack",false);
			GetComponent<Animator>().SetBool("death",true);
			GetComponent<BoxCollider2D>().enabled = false;
			// Sorting orders are written onto the drop prefabs before cloning, so the coin draws
			// above the enemy and the blood draws below it.
			sortingOrder = (int)transform.position.y - 1;
			sprite.sortingOrder = -sortingOrder;
			coindrop.GetComponent<SpriteRenderer>().sortingOrder = -sortingOrder+2;
			blood.GetComponent<SpriteRenderer>().sortingOrder = -sortingOrder-2;
			Shadow.GetComponent<SpriteRenderer>().sortingOrder = -sortingOrder;
			sortingOrder = (int)transform.position.y - 1;
			gib.GetComponent<SpriteRenderer>().sortingOrder = -sortingOrder;
			GetComponent<SpriteRenderer>().material.SetFloat("_GoldFlash",0f);
			GetComponent<SpriteRenderer>().material.SetFloat("_GreenFlash",0f);
			GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount",0f);
			
			Instantiate(coindrop,new Vector3(transform.position.x,transform.position.y-6, transform.position.z), transform.rotation);
			
			Instantiate(blood,new Vector3(gameObject.transform.position.x,gameObject.transform.position.y-10, gameObject.transform.position.z), transform.rotation);
			// Only one death-sound clone exists at a time.
			if(!GameObject.Find("enemydeathsound(Clone)"))
			{
				Instantiate(enemydeathsound);
			}
			
			if(this.name == "skeleton_boss(Clone)")
			{
				PlayerPrefs.SetInt("skeletonboss",1);
			}	
			if(this.name == "frog_boss(Clone)")
			{
				PlayerPrefs.SetInt("frogboss",1);

			}	
			if(this.name == "jelly_boss(Clone)")
			{
				PlayerPrefs.SetInt("jellyboss",1);
			}	
			if(this.name == "wrath_boss(Clone)")
			{
				PlayerPrefs.SetInt("wrathboss",1);
			}	
			if(this.name == "Hag(Clone)")
			{
				// Killing the Hag shows the win screen, plays the win clip through the boss-intro
				// audio source, stores the win and zeroes the saved coins and goldhag.
				GameObject win = Instantiate(youwin);
				win.transform.SetParent(GameObject.Find("GuiCanvas").transform, false);
				GameObject.Find("hagbossintro(Clone)").GetComponent<AudioSource>().clip = GameObject.Find("Spawns").GetComponent<SpawnPlayer>().win;
				GameObject.Find("hagbossintro(Clone)").GetComponent<AudioSource>().Play();
				PlayerPrefs.SetInt("win",1);
				PlayerPrefs.SetInt("coins",0);
				PlayerPrefs.SetInt("goldhag",0);
			}			
			// A crit kill leaves a gib and destroys the whole object; otherwise the corpse stays
			// and only the bars and this component go.
			if(playercrit)
			{
				Instantiate(gib,new Vector3(transform.position.x,transform.position.y,transform.position.z), transform.rotation);
				Destroy(this.gameObject);
			}
			
			Destroy(healthBar);
			Destroy(healthBarBG);		
			Destroy (this);
			
		}
		// Reaching targetPos ends the step; a blocked step reaches it when it is back at
		// originalPos.
		if((transform.position == targetPos&& move))
		{
			
			
			move = false;
		}
		if(!move && rdytomove)
		{
			waitasec -= 0.1f;
			if(waitasec < 0.1f)
			{
				waitasec = 1;
				Globals.GetComponent<Globals>().enemyTurn = false;
				rdytomove = false;
			}
		}
		if(move)
		{
			Moving();
		}
	}
	}

	public void healthbar()
	{
		// Only called while health is at least 1.
		float healthbarwidth = health / maxHealth;
		healthBar.transform.localScale = new Vector3(healthbarwidth,healthBar.transform.localScale.y,healthBar.transform.localScale.z);
	}


	public void Moving()
	{
		// Speed is recomputed after each move as 10 plus ten times the remaining distance, so 16
		// units left gives 170 units per second, slowing toward 10 at the target. The first frame
		// of a step uses the speed left over from the last call.
		float step = speed * Time.deltaTime;
		if (faceing == "up")
		{
			
			transform.position = Vector3.MoveTowards(transform.position, targetPos, step);
			speed = 10 + (targetPos.y - transform.position.y) * 10;
			
		}
		if (faceing == "down")
		{
			transform.position = Vector3.MoveTowards(transform.position, targetPos, step);
			speed = 10 + (transform.position.y - targetPos.y) * 10;
			
		}
		if (faceing == "left")
		{
			
			transform.position = Vector3.MoveTowards(transform.position, targetPos, step);
			speed = 10 + (transform.position.x - targetPos.x) * 10;
			
		}
		if (faceing == "right")
		{
			
			transform.position = Vector3.MoveTowards(transform.position, targetPos, step);
			speed = 10 + (targetPos.x - transform.position.x) * 10;
			
		}
		if(faceing == string.Empty)
		{
			// Bounce-backs return to originalPos at a fixed 0.5 units per frame.
			transform.position = Vector3.MoveTowards(transform.position, originalPos, 0.5f);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
	if(GetComponent<Enemy_v2>().enabled)
		{	
		if(other.tag == "Projectile")
		{
			poisoncounter = 2f;
			greenflash();
			stun = true;
		}
		
			// Hits only count during a real step; the bounce-back sets faceing to empty, so it is
			// not counted again.
			if(faceing != string.Empty)
			{
		if(other.tag == "Solid" || other.tag == "Player" || other.tag == "Enemy")
			{
				if(other.tag == "Player")
				{
					collidedEnemy = other;
					if(move && !Globals.GetComponent<Globals>().sneak){
					if(faceing == "up"){

						// Slash is offset and rotated toward the step direction.
						Instantiate(Slash, new Vector2(transform.position.x, transform.position.y+8), Quaternion.Euler(0, 0, 90));
						
					}
					if(faceing == "down"){
						Instantiate(Slash, new Vector2(transform.position.x, transform.position.y-24), Quaternion.Euler(0, 0, -90));
					}
					if(faceing == "left"){
						Instantiate(Slash, new Vector2(transform.position.x-8, transform.position.y), Quaternion.Euler(0, 0, 180));
					}
					if(faceing == "right"){
						Instantiate(Slash, new Vector2(transform.position.x+16, transform.position.y-8), Quaternion.Euler(0, 0, 0));
					}
						attack = true;
					}
					else if(Globals.GetComponent<Globals>().sneak)
					{
						// While the player sneaks, bumping into them stuns the enemy instead of
						// attacking, and during a step it also calls unstealth on the player.
						stun = true;
					}
					if(move && Globals.GetComponent<Globals>().sneak)
					{
						collidedEnemy.gameObject.GetComponent<Controls>().unstealth();
					}
				}
				else
				{
				// Blocks this direction for the next choice only.
				texts.Remove(faceing);
				
				}
				// Every counted hit sends the enemy back to where its step began.
				targetPos = originalPos;
				faceing= string.Empty;

			}
		}
	}
	}
}
