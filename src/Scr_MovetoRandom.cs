/*
 * Makes this object dart to a random point when a Cursor-tagged collider enters its trigger. The
 * point is drawn inside the box given by the three ranges. The object eases toward it only until
 * the wait ends, and the end of the wait also reopens the trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scr_MovetoRandom : MonoBehaviour
{
    public float xrange1 = -5;
    public float xrange2 = 5;

    public float yrange1 = -3;
    public float yrange2 = 0.5f;

    public float zrange1 = -5;
    public float zrange2 = 5;
    public float movespeed = 7;


    public float seconds = 0.75f;

    bool waiting;


    Vector3 randompoint;

    bool goingto;

   
    void FixedUpdate()
    {
        if (goingto == true)
        {
            transform.position = Vector3.Lerp(transform.position, randompoint, movespeed * Time.deltaTime);

        }

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Cursor" && waiting == false)
        {
            // Random.Range with float arguments may return either end of each range.
            randompoint = new Vector3(Random.Range(xrange1, xrange2), Random.Range(yrange1, yrange2), Random.Range(zrange1, zrange2));
            waiting = true;
            goingto = true;

            StartCoroutine(Wait());
            


        }

    }



    IEnumerator Wait()
    {
        yield return new WaitForSeconds(seconds);
        waiting = false;
        // Movement stops here even if the point has not been reached. At a 0.02 s step the lerp
        // factor is 0.14, and after about 37 steps roughly 0.4% of the gap remains.
        goingto = false;

    }
}
