/*
 * Pays out a boss coin drop when the player touches it. It rolls an amount, scales it by the level
 * multiplier on the Globals object and adds it to gold. It then writes that amount into the
 * player's popup text objects, clones them and a coin above the drop, and destroys the drop.
 * Globals is looked up in Start. The player needs a Controls component with coin, popuptext and
 * popuptextoutline set.
 */
using System;
using UnityEngine;
public class Bosscointdrop : MonoBehaviour
{
    GameObject Globals;
    // Start is called before the first frame update
    void Start()
    {
       
        Globals = GameObject.Find("Globals");
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        print("collided");
        if (other.tag == "Player")
        {
            // The integer form of Range excludes its upper bound, so value falls between 256 and
            // 511.
            int value = UnityEngine.Random.Range(256, 512);
            // Reward is levelexp times value; with levelexp 2 and value 300 this adds 600 gold.
            Globals.GetComponent<Globals>().gold = Globals.GetComponent<Globals>().gold + Mathf.RoundToInt(Globals.GetComponent<Globals>().levelexp * value);
            // Text and colour are written onto the Controls objects before they are cloned below,
            // so each clone shows the amount just added.
            other.gameObject.GetComponent<Controls>().popuptext.GetComponent<TextMesh>().text = "+" + Mathf.RoundToInt(Globals.GetComponent<Globals>().levelexp * value);
            other.gameObject.GetComponent<Controls>().popuptext.GetComponent<TextMesh>().color = Color.yellow;
            other.gameObject.GetComponent<Controls>().popuptextoutline.GetComponent<TextMesh>().text = "+" + Mathf.RoundToInt(Globals.GetComponent<Globals>().levelexp * value);
            var col = other.gameObject.GetComponent<Controls>().popuptextoutline.GetComponent<TextMesh>().color;
            // Only the colour channels change, so the outline keeps its alpha and becomes orange
            // (0.8, 0.6, 0).
            col.r = 0.8f;
            col.b = 0f;
            col.g = 0.6f;
            other.gameObject.GetComponent<Controls>().popuptextoutline.GetComponent<TextMesh>().color = col;
            GameObject.Instantiate(other.gameObject.GetComponent<Controls>().coin, new Vector3(this.transform.position.x - 7, this.transform.position.y + 20, this.transform.position.z), this.transform.rotation);
            GameObject.Instantiate(other.gameObject.GetComponent<Controls>().popuptext, new Vector3(this.transform.position.x, this.transform.position.y + 24, this.transform.position.z), this.transform.rotation);
            GameObject.Instantiate(other.gameObject.GetComponent<Controls>().popuptextoutline, new Vector3(this.transform.position.x, this.transform.position.y + 24, this.transform.position.z), this.transform.rotation);
            GameObject.Destroy(this.gameObject);


        }

    }
    // Update is called once per frame
    void Update()
    {

    }
}
