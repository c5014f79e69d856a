/*
 * Lets the cursor pick up this object and carry it until it sinks below a floor height. Touching
 * within getrange latches goingto, after which the object eases toward the cursor every physics
 * step regardless of distance. Dropping below touchfloorrange releases it, snaps its height to
 * settlepoint and blocks a new pick-up for a set number of seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scr_MovetoPosition : MonoBehaviour
{
    public GameObject cursor;
    public float getrange = 0.5f;
    public float seconds = 0.75f;
    public float movespeed = 3;
    public float distance;
    bool goingto;
    public float touchfloorrange = -4.25f;
    public float settlepoint = -3.92f;
    bool waiting;



    // Start is called before the first frame update
    void Start()
    {
        cursor = GameObject.Find("Realsense Cursor");

    }

    void FixedUpdate()
    {
        distance = Vector3.Distance(this.transform.position, cursor.transform.position);

        // goingto stays true after this; only the floor check below clears it.
        if (distance <= getrange && waiting == false)
        {
            waiting = true;
            goingto = true;
            StartCoroutine(Wait());



        }

        // E.g. at y −4.3, below −4.25, the object is set to y −3.92 and released. settlepoint lies
        // above the floor limit, so this does not repeat on the next step unless the object sinks
        // again.
        if (this.transform.position.y < touchfloorrange)
        {
            waiting = true;
            goingto = false;
            this.transform.position = new Vector3(this.transform.position.x, settlepoint, this.transform.position.z);
            StartCoroutine(Wait());

        }
        

        if (goingto == true)
        {
            // Closes movespeed × step time of the gap on each step, which is 6% at a 0.02 s step,
            // so the object trails the cursor rather than matching it.
            transform.position = Vector3.Lerp(transform.position, cursor.transform.position, movespeed * Time.deltaTime);
            
        }

    }


    IEnumerator Wait()
    {
        yield return new WaitForSeconds(seconds);
        waiting = false;
        

    }
}
