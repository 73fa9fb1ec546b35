/*
 * Shakes a camera that is found at runtime. addShake records the camera's resting position and a
 * shake amount. Each Update then jitters the camera around that position while the amount decays,
 * and sets the shared shake flag on Globals. Once the amount runs out, it puts the camera back and
 * clears the flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;



public class CameraShake : MonoBehaviour
{

    public Transform cam;
    GameObject Globals;
    public float shake;
    public float shakeAmount = 0.025f;
    public float decreaseFactor = 5;
    public bool canShake = false;
    Vector3 originalPos;
    
    public void Shake()
    {
        // Shake only restarts a shake already begun by addShake, because only addShake sets
        // canShake.
        if (canShake)
        {

            shake = 10;
        }

    }



    void Awake()
    {

        Globals = GameObject.Find("Globals");

    }


    public void addShake(int valueShake)
    {
        originalPos = cam.transform.position;
        shake = valueShake;
        canShake = true;


    }

    void OnEnable()
    {
    }

    void Update()
    {

        // The camera is looked up by name every frame until one is found, because cam starts
        // empty.
        if (GameObject.Find("Main Camera(Clone)") && cam == null)
        {
            cam = GameObject.Find("Main Camera(Clone)").GetComponent<Camera>().transform;
            originalPos = cam.transform.position;

        }

        if (shake > 0)
        {
            cam.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * shakeAmount;


            Globals.GetComponent<Globals>().shake = true;

            // With decreaseFactor 5, addShake(2) decays to zero in about 2 / 5 = 0.4 seconds.
            shake -= Time.deltaTime * decreaseFactor;
        }
        else if (canShake == true)
        {
            shake = 0f;
            Globals.GetComponent<Globals>().shake = false;
            cam.localPosition = originalPos;
            originalPos = cam.localPosition;
            canShake = false;


        }
        if (shake == 0.01)
        {
            cam.localPosition = originalPos;
        }

    }




}
