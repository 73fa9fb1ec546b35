/*
 * Drives the pause overlay's buttons. At Start it hides the talents, stats and options panels,
 * then copies the saved mute settings from PlayerPrefs into the toggles and the audio mixer;
 * afterwards each public method answers one UI button. Panels are shown and hidden by setting
 * their localScale, and each toggle method compares the current scale with its two exact values,
 * so a panel at any other scale is left alone. Hiding by scale keeps the objects active, which
 * GameObject.Find needs in order to locate them on every call. Pausing works through
 * Time.timeScale, and the potion buttons act only while it is exactly 1, reading and changing
 * counts on the Globals component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using UnityEngine.UI;
using UnityEngine.Audio;

public class PauseScript : MonoBehaviour
{
    public bool paused;
    private GameObject player;
    /// <summary>
    /// Reused for whichever object the latest lookup needed: the object named Pause in poitonthrow,
    /// and the one named Globals in nomove and move.
    /// </summary>
    private GameObject Globals;
    private GameObject nomoving;
    private GameObject pause;
    public bool GUIisTouched;
    private GameObject[] talentnoshow;
    /// <summary>
    /// Flipped on every press of talentsdescrip3 through talentsdescrip9, whichever box that press
    /// opens or closes; talentsdescrip1 and talentsdescrip2 leave it alone, and Start resets it to
    /// false.
    /// </summary>
    public bool talentdescripshow;

    /// <summary>
    /// Holds the item description object found by the most recent item button; its text and child
    /// texts are rewritten before its scale is toggled.
    /// </summary>
    private GameObject itemdescript;
    /// <summary>
    /// Both exposed parameters, SoundEffect and Music, are set on this mixer. 0 is full level and
    /// -80 dB is the bottom of the mixer's range, so -80 acts as mute.
    /// </summary>
    public AudioMixer soundeffects;
    public AudioMixer music;
    /// <summary>
    /// One-shot clip played for an empty potion, by buttonsounds, and when Pause closes the
    /// overlay.
    /// </summary>
    public AudioClip emptypotion;

    public GameObject lightingcameradisable;

    // Use this for initialization
    void Start()
    {
        //here to disable the invisible talents screen and background exit out
        GameObject.Find("Talentsandbackgroundexit").transform.localScale = new Vector3(0f, 0f, 0f);

        //this here is hide the effects or stats of the player that will be summarize at the prefabpause;
        GameObject.Find("Stat1").transform.localScale = new Vector3(0f, 0f, 0f);
        GameObject.Find("Stat2").transform.localScale = new Vector3(0f, 0f, 0f);
        GameObject.Find("stat3").transform.localScale = new Vector3(0f, 0f, 0f);


        //here is the option buttons which will summerize the sound toggles
        GameObject.Find("optionsandbackgroundexit").transform.localScale = new Vector3(0f, 0f, 0f);

        
        //here is to check and playerprefs to check the status of the two music and soundeffect toggles from the main menu.
        if (PlayerPrefs.GetInt("soundeffectmute") == 0)
        {
            // A saved 0 means not muted with the toggle on. PlayerPrefs.GetInt returns 0 for a
            // missing key, so a first run starts with sound effects audible.
            GameObject.Find("Soundeffect_mute").GetComponent<Toggle>().isOn = true;
            soundeffects.SetFloat("SoundEffect", 0);
        }
        else if (PlayerPrefs.GetInt("soundeffectmute") == 1)
        {
            // A saved 1 turns the toggle off and drops the group to -80; any other stored value
            // leaves both the toggle and the mixer as the scene set them.
            GameObject.Find("Soundeffect_mute").GetComponent<Toggle>().isOn = false;
            soundeffects.SetFloat("SoundEffect", -80);
        }

        // Music uses the same encoding under its own key: 0 or absent means playing, 1 means
        // muted.
        if (PlayerPrefs.GetInt("musicmute") == 0)
        {
            GameObject.Find("Music_mute").GetComponent<Toggle>().isOn = true;
            // The Music parameter is written on the soundeffects mixer here, matching what
            // musicmute does.
            soundeffects.SetFloat("Music", 0);
        }
        else if (PlayerPrefs.GetInt("musicmute") == 1)
        {
            GameObject.Find("Music_mute").GetComponent<Toggle>().isOn = false;
            soundeffects.SetFloat("Music", -80);
        }




        // In this class paused is only written here; the pause state itself lives in
        // Time.timeScale and the panel scales.
        paused = false;
        talentdescripshow = false;




    }
    public void Update()
    {
        // Polls each frame for a spawned death sound and destroys it once its AudioSource has
        // stopped. Find returns a single match, so at most one such object is removed per frame.
        if (GameObject.Find("enemydeathsound(Clone)"))
        {
            if (GameObject.Find("enemydeathsound(Clone)").GetComponent<AudioSource>().isPlaying == false)
            {
                Destroy(GameObject.Find("enemydeathsound(Clone)"));
            }
        }
    }
    public void exitgame()
    {
        // Has no effect when running inside the Unity editor.
        Application.Quit();
    }

    public void lightingdisable()
    {
        // Reads the toggle's current state, so this handler must run after the toggle has changed.
        // On means the screen overlay and the camera's children are active and 0 is saved.
        if (GameObject.Find("Lighting_option").GetComponent<Toggle>().isOn == true)
        {
            GameObject.Find("Main Camera(Clone)").GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().enabled = true;

            // Iterating a Transform visits only its direct children; deeper descendants follow
            // their parent's active state.
            foreach (Transform child in GameObject.Find("Main Camera(Clone)").gameObject.transform)
            {
                child.gameObject.SetActive(true);
            }

            // lightingeffect uses the same inverted encoding as the mute keys: 0 for on, 1 for
            // off.
            PlayerPrefs.SetInt("lightingeffect", 0);

        }

        if (GameObject.Find("Lighting_option").GetComponent<Toggle>().isOn == false)
        {
            GameObject.Find("Main Camera(Clone)").GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().enabled = false;

            foreach (Transform child in GameObject.Find("Main Camera(Clone)").gameObject.transform)
            {
                child.gameObject.SetActive(false);
            }

            PlayerPrefs.SetInt("lightingeffect", 1);

        }
    }

    public void soundeffectmute()
    {
        // Saving the key alongside the mixer value lets Start restore the same state the next time
        // this script loads.
        if (GameObject.Find("Soundeffect_mute").GetComponent<Toggle>().isOn == true)
        {
            soundeffects.SetFloat("SoundEffect", 0);

            PlayerPrefs.SetInt("soundeffectmute", 0);
        }
        if (GameObject.Find("Soundeffect_mute").GetComponent<Toggle>().isOn == false)
        {
            soundeffects.SetFloat("SoundEffect", -80);

            PlayerPrefs.SetInt("soundeffectmute", 1);
        }
    }

    public void musicmute()
    {
        // Same scheme as soundeffectmute, under the musicmute key and the Music parameter.
        if (GameObject.Find("Music_mute").GetComponent<Toggle>().isOn == true)
        {
            soundeffects.SetFloat("Music", 0);

            PlayerPrefs.SetInt("musicmute", 0);
        }
        if (GameObject.Find("Music_mute").GetComponent<Toggle>().isOn == false)
        {
            soundeffects.SetFloat("Music", -80);

            PlayerPrefs.SetInt("musicmute", 1);
        }
    }

    public void settingsmenu()
    {
        // The click plays first. AudioSource playback is not scaled by Time.timeScale, so the
        // sound is still heard after time stops.
        GameObject.Find("buttonsound").GetComponent<AudioSource>().Play();
        // Opening the options panel stops time, and closing it sets timeScale back to 1 whether or
        // not the talents panel opened by Pause is still showing.
        if (GameObject.Find("optionsandbackgroundexit").transform.localScale == new Vector3(0f, 0f, 0f))
        {
            GameObject.Find("optionsandbackgroundexit").transform.localScale = new Vector3(1f, 1f, 1f);
            Time.timeScale = 0;
        }
        else if (GameObject.Find("optionsandbackgroundexit").transform.localScale == new Vector3(1f, 1f, 1f))
        {
            GameObject.Find("optionsandbackgroundexit").transform.localScale = new Vector3(0f, 0f, 0f);
            Time.timeScale = 1;
        }

    }

    //Here is the boxes for the description of each item
    public void dagger()
    {
        // Acts only when the saved flag for this item is exactly 1; otherwise the button does
        // nothing at all.
        if (PlayerPrefs.GetInt("daggeritem") == 1)
        {
            itemdescript = GameObject.Find("daggerdescript");
            // String concatenation turns the int into text, giving "Damage + 1".
            itemdescript.transform.GetComponent<Text>().text = "Damage + " + 1;

            // Every child must carry a Text component, or GetComponent returns null and setting
            // text throws.
            foreach (Transform child in itemdescript.transform)
            {
                child.GetComponent<Text>().text = "Damage + " + 1;
            }
            // The visible size is (0.2, 0.2, 1). For example, a first press from scale 0 shows the
            // box and a second press hides it again.
            if (GameObject.Find("daggerdescript").transform.localScale == new Vector3(0f, 0f, 0f))
            {
                GameObject.Find("daggerdescript").transform.localScale = new Vector3(0.2f, 0.2f, 1f);
            }
            else if (GameObject.Find("daggerdescript").transform.localScale == new Vector3(0.2f, 0.2f, 1f))
            {
                GameObject.Find("daggerdescript").transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
    }

    public void cloak()
    {
        if (PlayerPrefs.GetInt("cloakitem") == 1)
        {
            itemdescript = GameObject.Find("cloakdescript");
            // Produces "Dodge + 25%"; the panel and each of its children get the same line.
            itemdescript.transform.GetComponent<Text>().text = "Dodge + " + 25 + "%";

            foreach (Transform child in itemdescript.transform)
            {
                child.GetComponent<Text>().text = "Dodge + " + 25 + "%";
            }
            if (GameObject.Find("cloakdescript").transform.localScale == new Vector3(0f, 0f, 0f))
            {
                GameObject.Find("cloakdescript").transform.localScale = new Vector3(0.2f, 0.2f, 1f);
                
            }
            else if (GameObject.Find("cloakdescript").transform.localScale == new Vector3(0.2f, 0.2f, 1f))
            {
                GameObject.Find("cloakdescript").transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
    }

    public void handitem()
    {
        if (PlayerPrefs.GetInt("handitem") == 1)
        {
            itemdescript = GameObject.Find("handdescript");
            // Same show-and-hide pattern as dagger, keyed on the handitem flag and writing "Steal
            // + 25%".
            itemdescript.transform.GetComponent<Text>().text = "Steal + " + 25 + "%";

            foreach (Transform child in itemdescript.transform)
            {
                child.GetComponent<Text>().text = "Steal + " + 25 + "%";
            }

            if (GameObject.Find("handdescript").transform.localScale == new Vector3(0f, 0f, 0f))
            {
                GameObject.Find("handdescript").transform.localScale = new Vector3(0.2f, 0.2f, 1f);

            }
            else if (GameObject.Find("handdescript").transform.localScale == new Vector3(0.2f, 0.2f, 1f))
            {
                GameObject.Find("handdescript").transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
    }

    public void heartitem()
    {
        if (PlayerPrefs.GetInt("heartitem") == 1)
        {
            itemdescript = GameObject.Find("heartdescript");
            // The text is rewritten on every press, even when that press hides the box.
            itemdescript.transform.GetComponent<Text>().text = "life + " + 1;

            foreach (Transform child in itemdescript.transform)
            {
                child.GetComponent<Text>().text = "life + " + 1;
            }

            if (GameObject.Find("heartdescript").transform.localScale == new Vector3(0f, 0f, 0f))
            {
                GameObject.Find("heartdescript").transform.localScale = new Vector3(0.2f, 0.2f, 1f);

            }
            else if (GameObject.Find("heartdescript").transform.localScale == new Vector3(0.2f, 0.2f, 1f))
            {
                GameObject.Find("heartdescript").transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
    }

    public void crititem()
    {
        // The crititem flag controls the object named spiritdescript; here those two names belong
        // together.
        if (PlayerPrefs.GetInt("crititem") == 1)
        {
            itemdescript = GameObject.Find("spiritdescript");
            itemdescript.transform.GetComponent<Text>().text = "crit + " + 25 + "%";

            foreach (Transform child in itemdescript.transform)
            {
                child.GetComponent<Text>().text = "crit + " + 25 + "%";
            }
            if (GameObject.Find("spiritdescript").transform.localScale == new Vector3(0f, 0f, 0f))
            {
                GameObject.Find("spiritdescript").transform.localScale = new Vector3(0.2f, 0.2f, 1f);

            }
            else if (GameObject.Find("spiritdescript").transform.localScale == new Vector3(0.2f, 0.2f, 1f))
            {
                GameObject.Find("spiritdescript").transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
    }
    //here is the use items potion
    public void stealthbutton()
    {
        // Both branches require timeScale to be exactly 1, so the button is ignored while time is
        // stopped. An invispotion value other than 0 or 1 also does nothing.
        if (GameObject.Find("Globals").GetComponent<Globals>().invispotion == 1 && Time.timeScale == 1)
        {
            GameObject.Find("invpotionsound").GetComponent<AudioSource>().Play();

            // The potion is spent after stealth is triggered, so a second press before a refill
            // plays the empty clip.
            GameObject.Find("player(Clone)").GetComponent<Controls>().stealth();
            GameObject.Find("Globals").GetComponent<Globals>().invispotion = 0;
        }
        else if (GameObject.Find("Globals").GetComponent<Globals>().invispotion == 0 && Time.timeScale == 1)
        {
            // PlayOneShot leaves the source's assigned clip in place, unlike setting clip and
            // calling Play.
            GameObject.Find("invpotionsound").GetComponent<AudioSource>().PlayOneShot(emptypotion);
        }

    }

    public void poitonthrow()
    {
        // Any positive poison count allows a throw; for example, a count of 3 becomes 2 after this
        // call.
        if (Time.timeScale == 1 && GameObject.Find("Globals").GetComponent<Globals>().poison > 0)
        {
            GameObject.Find("invpotionsound").GetComponent<AudioSource>().clip = GameObject.Find("invpotionsound").GetComponent<AudioSource>().clip;

            // PotionThrowScript is looked for on the object named Pause, so the lookup here
            // targets that object rather than Globals.
            this.Globals = GameObject.Find("Pause");
            this.Globals.GetComponent<PotionThrowScript>().PotionThrow();

            GameObject.Find("Globals").GetComponent<Globals>().poison = GameObject.Find("Globals").GetComponent<Globals>().poison - 1;

            // After the throw, marks the GUI as touched on the Globals component, the same flag
            // that move sets.
            GameObject.Find("Globals").GetComponent<Globals>().GUIisTouched = true;


        }
        else if(Time.timeScale == 1 && GameObject.Find("Globals").GetComponent<Globals>().poison == 0)
        {
            // Reached only for a count of exactly 0; a negative count matches neither branch, so
            // nothing plays.
            GameObject.Find("invpotionsound").GetComponent<AudioSource>().PlayOneShot(emptypotion);
        }
    }

    // Prevents invisible button from ontop of the map
    public void nomove()
    {
        this.Globals = GameObject.Find("Globals");
        // Writes the flag on the Globals component, not this script's own GUIisTouched field.
        this.Globals.GetComponent<Globals>().GUIisTouched = false;

    }
    // allows the movement again

    public void move()
    {
        this.Globals = GameObject.Find("Globals");
        // Sets the same component flag back to true; nomove and move are the two halves of one
        // switch.
        this.Globals.GetComponent<Globals>().GUIisTouched = true;
    }

    //this is all of the talents descriptions boxes.
    public void talentsdescrip1()
    {
        
        // Talent boxes toggle between scale 0 and a uniform 0.1. Unlike talentsdescrip3 onward,
        // this one leaves talentdescripshow unchanged.
        if (GameObject.Find("Textt").transform.localScale == new Vector3(0f, 0f, 0f))
        {
            GameObject.Find("Textt").transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            
        }
        else if(GameObject.Find("Textt").transform.localScale == new Vector3(0.1f, 0.1f, 0.1f))
        {
            GameObject.Find("Textt").transform.localScale = new Vector3(0f, 0f, 0f);

        }

    }

    //another technique box
    public void talentsdescrip2()
    {

        // Controls the box named Text (1), the second of the nine talent boxes.
        if (GameObject.Find("Text (1)").transform.localScale == new Vector3(0f, 0f, 0f))
        {
            GameObject.Find("Text (1)").transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            
        }
        else if (GameObject.Find("Text (1)").transform.localScale == new Vector3(0.1f, 0.1f, 0.1f))
        {
            GameObject.Find("Text (1)").transform.localScale = new Vector3(0f, 0f, 0f);

        }
    }

    //another technique box
    public void talentsdescrip3()
    {
        // The flag flips before the scale check, so it changes even when the box sits at neither
        // expected scale and itself stays put.
        talentdescripshow = !talentdescripshow;

        if (GameObject.Find("Text (2)").transform.localScale == new Vector3(0f, 0f, 0f))
        {
            GameObject.Find("Text (2)").transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            
        }
        else if (GameObject.Find("Text (2)").transform.localScale == new Vector3(0.1f, 0.1f, 0.1f))
        {
            GameObject.Find("Text (2)").transform.localScale = new Vector3(0f, 0f, 0f);

        }
    }

    //another technique box
    public void talentsdescrip4()
    {
        // Toggles Text (3). Pause resets it to scale 0 whenever the overlay opens, so the first
        // press after opening shows it.
        talentdescripshow = !talentdescripshow;

        if (GameObject.Find("Text (3)").transform.localScale == new Vector3(0f, 0f, 0f))
        {
            GameObject.Find("Text (3)").transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            
        }
        else if (GameObject.Find("Text (3)").transform.localScale == new Vector3(0.1f, 0.1f, 0.1f))
        {
            GameObject.Find("Text (3)").transform.localScale = new Vector3(0f, 0f, 0f);

        }

    }

    //another technique box
    public void talentsdescrip5()
    {
        talentdescripshow = !talentdescripshow;
        if (GameObject.Find("Text (4)").transform.localScale == new Vector3(0f, 0f, 0f))
        {
            GameObject.Find("Text (4)").transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            

            
        }
        else if (GameObject.Find("Text (4)").transform.localScale == new Vector3(0.1f, 0.1f, 0.1f))
        {
            GameObject.Find("Text (4)").transform.localScale = new Vector3(0f, 0f, 0f);

        }
    }

   

    /// <summary>
    /// Same pattern for Text (5).
    /// </summary>
    public void talentsdescrip6()
    {
        talentdescripshow = !talentdescripshow;
        if (GameObject.Find("Text (5)").transform.localScale == new Vector3(0f, 0f, 0f))
        {
            GameObject.Find("Text (5)").transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            
        }
        else if (GameObject.Find("Text (5)").transform.localScale == new Vector3(0.1f, 0.1f, 0.1f))
        {
            GameObject.Find("Text (5)").transform.localScale = new Vector3(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// Each of these handlers owns one box, and opening one does not close the others, so several
    /// descriptions can be visible at once.
    /// </summary>
    public void talentsdescrip7()
    {
        talentdescripshow = !talentdescripshow;
        if (GameObject.Find("Text (6)").transform.localScale == new Vector3(0f, 0f, 0f))
        {
            GameObject.Find("Text (6)").transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            
        }
        else if (GameObject.Find("Text (6)").transform.localScale == new Vector3(0.1f, 0.1f, 0.1f))
        {
            GameObject.Find("Text (6)").transform.localScale = new Vector3(0f, 0f, 0f);
        }
    }

    public void talentsdescrip8()
    {
        talentdescripshow = !talentdescripshow;
        if (GameObject.Find("Text (7)").transform.localScale == new Vector3(0f, 0f, 0f))
        {
            GameObject.Find("Text (7)").transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            
            
        }
        else if (GameObject.Find("Text (7)").transform.localScale == new Vector3(0.1f, 0.1f, 0.1f))
        {
            GameObject.Find("Text (7)").transform.localScale = new Vector3(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// The last of the nine handlers, for Text (8).
    /// </summary>
    public void talentsdescrip9()
    {

        talentdescripshow = !talentdescripshow;
        if (GameObject.Find("Text (8)").transform.localScale == new Vector3(0f, 0f, 0f))
        {
            GameObject.Find("Text (8)").transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            
        }
        else if (GameObject.Find("Text (8)").transform.localScale == new Vector3(0.1f, 0.1f, 0.1f))
        {
            GameObject.Find("Text (8)").transform.localScale = new Vector3(0f, 0f, 0f);
        }
    }





    public void itemdecription()
    {
        // Opening the equipment panel hides Talents and the three stat boxes but leaves time
        // running or stopped as it was.
        if (GameObject.Find("Equips").transform.localScale == new Vector3(0f, 0f, 0f))
        {
            GameObject.Find("Equips").transform.localScale = new Vector3(1f, 1f, 1f);

            //Can't see the other two if this one pops up
            GameObject.Find("Talents").transform.localScale = new Vector3(0f, 0f, 0f);

            //this here is hide the effects or stats of the player that will be summarize at the prefabpause;
            GameObject.Find("Stat1").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Stat2").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("stat3").transform.localScale = new Vector3(0f, 0f, 0f);

        }
        else if (GameObject.Find("Equips").transform.localScale == new Vector3(1f, 1f, 1f))
        {
            GameObject.Find("Equips").transform.localScale = new Vector3(0f, 0f, 0f);

            // Closing resumes time only when it was stopped; the Talents and stat boxes hidden on
            // opening stay hidden.
            if (Time.timeScale == 0)
            {Time.timeScale = 1;}
        }
    }

    public void buttonsounds()
    {
        // Plays the empty-potion clip as a generic button sound.
        GameObject.Find("invpotionsound").GetComponent<AudioSource>().PlayOneShot(emptypotion);
    }

    
    


    //get the pause and resume scripts
    public void Pause()
    {

        //the button sound is started before time becomes 0
        GameObject.Find("buttonsound").GetComponent<AudioSource>().Play();


        // Scale 0 on the talents panel means the overlay is closed, so this press opens it and
        // stops time; at scale 1 the press closes it and resumes.
        if (GameObject.Find("Talentsandbackgroundexit").transform.localScale == new Vector3(0f, 0f, 0f))
        {
            Time.timeScale = 0;

            GameObject.Find("Talentsandbackgroundexit").transform.localScale = new Vector3(1f, 1f, 1f);

            //This here is all other box descriptions needed to be reactivated after the pause. Other conditions of this script wil turn off the others.

            GameObject.Find("Stat1").transform.localScale = new Vector3(.1f, .1f, .1f);
            GameObject.Find("Stat2").transform.localScale = new Vector3(.1f, .1f, .1f);
            GameObject.Find("stat3").transform.localScale = new Vector3(.1f, .1f, .1f);
            // All nine talent boxes return to scale 0 on opening, so every talentsdescrip toggle
            // starts from hidden. For example, the first press of talentsdescrip1 then shows Textt
            // at 0.1.
            GameObject.Find("Textt").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (2)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (3)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (4)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (1)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (5)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (6)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (7)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (8)").transform.localScale = new Vector3(0f, 0f, 0f);
        }
        else if (GameObject.Find("Talentsandbackgroundexit").transform.localScale == new Vector3(1f, 1f, 1f))
        {
            // Closing resets timeScale to 1 even if the options panel from settingsmenu is still
            // open.
            Time.timeScale = 1;

            GameObject.Find("Talentsandbackgroundexit").transform.localScale = new Vector3(0f, 0f, 0f);

            // Hides the stat and talent boxes again so none stay visible over the running game.
            GameObject.Find("Stat1").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Stat2").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("stat3").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Textt").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (2)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (3)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (4)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (1)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (5)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (6)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (7)").transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject.Find("Text (8)").transform.localScale = new Vector3(0f, 0f, 0f);

            // The one-shot clip plays only on closing; the opening click comes from buttonsound
            // above.
            GameObject.Find("invpotionsound").GetComponent<AudioSource>().PlayOneShot(emptypotion);

        }
    }

}
