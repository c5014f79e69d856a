/*
 * Snaps this object onto the grid cell beneath the cursor while button ONE is held and the cursor
 * was close to it. Each physics step reads the button, casts a ray straight down from the cursor,
 * and moves onto a hit tagged Grid when goingto is set. goingto is updated afterwards from the
 * cursor distance, so the snap uses the previous step's result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scr_MovetoGridSpot : MonoBehaviour
{
    public GameObject cursor;
    public float getrange = 0.5f;
    public float seconds = 0.75f;
    public float distance;

    bool goingto;
    float raydist = 25;

   
    bool waiting;
    RaycastHit hit;
    Vector3 targetLocation;
    GameObject hitcol;

    public float riseheight = 1.25f;

    bool onelock;



    // Start is called before the first frame update
    void Start()
    {
        cursor = GameObject.Find("Realsense Cursor");

    }

    void FixedUpdate()
    {


        if (HoloPlaySDK.HoloPlayButton.GetButton(HoloPlaySDK.HP_Button.ONE))
        {
            onelock = true;

        }

        else
        {
            onelock = false; 
        }


        if (Physics.Raycast(cursor.transform.position, -Vector3.up, out hit, raydist)) {
            targetLocation = hit.point;
            // hitcol is taken from any hit, Grid or not; only the tag test below decides whether
            // it is used.
            hitcol = hit.collider.gameObject;


            if (onelock && goingto && hit.collider.tag == "Grid")
            {
                // Uses the hit object's own position, not the hit point, so the object lands
                // centred on the cell, raised by riseheight.
                transform.position = new Vector3(hitcol.transform.position.x, hitcol.transform.position.y + riseheight, hitcol.transform.position.z);
            }
            
        }
       


        
        distance = Vector3.Distance(this.transform.position, cursor.transform.position);

        // A grab needs the cursor within getrange and no wait running. Once snapped, the object
        // stays grabbed only while the cursor stays within 0.5 units of it by default.
        if (distance <= getrange && waiting == false)
        {
            waiting = true;
            goingto = true;
            StartCoroutine(Wait());



        }

        // Each step beyond range clears goingto and starts another timer, so waiting is set on
        // each such step, and each timer clears it 0.75 s later.
        if (distance > getrange)
        {
            waiting = true;
            goingto = false;
            StartCoroutine(Wait());
        }

    }


    IEnumerator Wait()
    {
        yield return new WaitForSeconds(seconds);
        waiting = false;
        
    }
}
