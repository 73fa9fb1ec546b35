using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;

using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// Level-end treasure. On contact with the player it grants gold, writes the carried state to
/// PlayerPrefs, spawns the prize children, then runs the effects and loads "Main".
/// </summary>
public class PickupTreasure : MonoBehaviour
{
    private GameObject Globals;
    public GameObject lightning;
    public GameObject beam;
    //its to shake the camera after getting the treasure;
    public Camera camera;

    // Use this for initialization
    void Start()
    {
        this.Globals = GameObject.Find("Globals");
        // The camera field is filled here but the shakes below use the CameraShake on this object.
        camera = GameObject.Find("Main Camera(Clone)").GetComponent<Camera>();
    }

    void destroyall()
    {
        Resources.UnloadUnusedAssets();
    }

    IEnumerator animationwaittime()
    {
        yield return new WaitForSeconds(.5f);

        // The existence check stops a second trigger from spawning another lightning while one is
        // on screen.
        if (!GameObject.Find("lightning(Clone)")) //here we make sure that the lightning isn't on screen.
        {
            Instantiate(lightning, new Vector3(GameObject.Find("player(Clone)").transform.position.x, GameObject.Find("player(Clone)").transform.position.y + 8, this.transform.position.z), transform.rotation); //creates the lightning
            GetComponent<CameraShake>().addShake(10);
        }


        yield return new WaitForSeconds(1);
        // Only one lightning clone is removed; the Find-guard above keeps it to one.
        Destroy(GameObject.Find("lightning(Clone)"));


        if(!GameObject.Find("beam(Clone)")) //here we make sure that the beam isn't on screen.
        {
            Instantiate(beam, new Vector3(GameObject.Find("player(Clone)").transform.position.x, GameObject.Find("player(Clone)").transform.position.y-10, this.transform.position.z), transform.rotation); //creates the beam
        }


        GetComponent<CameraShake>().addShake(1);


        //the object representing the treasure gets destroyed after the camera shake.
               
        Destroy(GameObject.Find("Treasure(Clone)(Clone)"));


        ////here is the destroy all unused items.
        destroyall();

        yield return new WaitForSeconds(1);
        // The scene loads 2.5 seconds after the trigger in total: 0.5 + 1 + 1. WaitForSeconds uses
        // scaled time, so a pause during that span delays the load.
        SceneManager.LoadScene("Main");
    }

    

    //collision with the treasure sprite
    void OnTriggerEnter2D(Collider2D other)
    {
        // Runs on any contact, before the tag check, so the level music carries across the scene
        // load.
        DontDestroyOnLoad(GameObject.Find("level1songsource(Clone)"));
        print("collided");

        if (other.tag == "Player")
        {
            //this is to remove the no movement by the button to allow listening again
            this.Globals.GetComponent<Globals>().move();


            ////The amount of coins given to player after getting the treasure.
            // The int overload of Range excludes the maximum, so the roll is 256 to 511. For
            // example, levelexp 2 with a roll of 300 adds 600 gold.
            int cashrandom = UnityEngine.Random.Range(256, 512);
            this.Globals.GetComponent<Globals>().gold += Mathf.RoundToInt(this.Globals.GetComponent<Globals>().levelexp * cashrandom);

           

            PlayerPrefs.SetInt("coins", (this.Globals.GetComponent<Globals>().gold)); //cash!

            ////more to save for the next level
            PlayerPrefs.SetInt("health", other.gameObject.GetComponent<Controls>().health);
            PlayerPrefs.SetInt("poison", this.Globals.GetComponent<Globals>().poison);
            PlayerPrefs.SetInt("invis", this.Globals.GetComponent<Globals>().invispotion);

            // Write the carried values before loading the scene, or the next level reads the old
            // ones.
            PlayerPrefs.SetInt("itemlevel", 1);


            foreach (Transform child in gameObject.transform)
            {
                GameObject treasureprizeprefab = child.gameObject;
                // Each child is copied 10 units above the player. The originals stay as children
                // of this object.
                GameObject.Instantiate(treasureprizeprefab, new Vector3(other.gameObject.transform.position.x, other.gameObject.transform.position.y + 10, other.transform.position.z), transform.rotation);
            }
            //This one is to destroy the empty and big chest
            foreach (Transform child in gameObject.transform)
            {
                
                if (child.gameObject.name == "Treasure(Clone)")
                {
                    Destroy(child.gameObject);
                }
            }

            // The treasure pays once: a second contact before the load finds the trigger off.
            GetComponent<Collider2D>().enabled = false;
            StartCoroutine("animationwaittime");
        }
    }

    // Update is called once per frame
    void Update()
    {
        //The spawned treasure follows the player while it is present.

        if (GameObject.Find("Treasure(Clone)(Clone)"))
        {
            // The sorting order is negative y minus 1, so objects lower on screen draw in front.
            // For example, y 3.7 truncates to 3 and gives an order of -4.
            GameObject.Find("Treasure(Clone)(Clone)").transform.position = new Vector3(GameObject.Find("player(Clone)").transform.position.x, GameObject.Find("player(Clone)").transform.position.y + 10, this.transform.position.z);
            //this is to enable sorting layer order rendering of this object that will be spawned in the level.
            GameObject.Find("Treasure(Clone)(Clone)").GetComponent<SpriteRenderer>().sortingOrder = -(int)transform.position.y - 1;
        }
    }
}
