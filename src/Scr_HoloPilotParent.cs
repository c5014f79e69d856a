/*
 * Drives a hovering object toward the scene cursor while button ONE is held. Each physics step
 * first eases its height toward a fixed clearance above whatever lies below it. It then reads the
 * button and moves along its forward axis toward the cursor when the cursor is roughly behind or
 * ahead of it. Last, it turns so that its back faces the cursor. Every step reads the cursor that
 * Start finds by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scr_HoloPilotParent : MonoBehaviour
{
    public GameObject cursor;
    float raydist = 25;
    public float yvalueup = 1.5f;
    public float transpeedup = 5;
    public float angleforward = 85;

    bool movetoggle;
    public float anglebackward = 125;
    public float angleforwardrot = 120;

    public float speedforward = 10;
    public float speedbackward = 5;
    
    public float disttorot = 1.75f;
    public float rotationspeed = 0.85f;
    float distance;

    public float seconds = 0.5f;

    bool beat;

    


    RaycastHit hit;
    Vector3 targetLocation;

    Vector3 hitpointplus;

    void Start()
    {
        cursor = GameObject.Find("Realsense Cursor");
    }


    void FixedUpdate()
    {
        // Only height is eased: x and z are kept, and y closes transpeedup × step time of the gap
        // to hit height + yvalueup. With a 0.02 s step that is 10%, so from 3 units below it rises
        // 0.3 units. With nothing within raydist below, height is left as it is.
        if(Physics.Raycast(transform.position, -Vector3.up, out hit, raydist))
        {
            targetLocation = hit.point;
            hitpointplus = new Vector3(transform.position.x, hit.point.y + yvalueup, transform.position.z);
            transform.position = Vector3.Lerp(transform.position, hitpointplus, transpeedup * Time.deltaTime);

        }

        if (HoloPlaySDK.HoloPlayButton.GetButton(HoloPlaySDK.HP_Button.ONE))
        {
          movetoggle = true;
            

        }

        else
        {
            movetoggle = false;
            

        }


        // The tested vector points from the cursor to this object, so an angle under angleforward
        // means the cursor is behind, and moving along −forward brings the object toward it.
        if (Vector3.Angle(this.transform.forward, transform.position - cursor.transform.position) < angleforward && movetoggle)
        {

            transform.position += transform.forward * Time.deltaTime * speedforward * -1;
            
           
        }

        else if (Vector3.Angle(this.transform.forward, transform.position - cursor.transform.position) > anglebackward && movetoggle)
        {
            // Here the cursor is ahead, at an angle above anglebackward, so moving along +forward
            // also closes in, at the slower speedbackward. Between 85° and 125° neither branch
            // moves the object.
            transform.position += transform.forward * Time.deltaTime * speedbackward;
           
        }


        distance = Vector3.Distance(transform.position, cursor.transform.position);

        // LookRotation of the cursor-to-object direction turns forward away from the cursor, which
        // keeps the cursor behind so the first movement branch applies. Turning stops within
        // disttorot of the cursor or once the angle reaches angleforwardrot. Zeroing y gives a
        // target with no pitch.
        if (movetoggle && distance > disttorot && Vector3.Angle(this.transform.forward, transform.position - cursor.transform.position) < angleforwardrot)
        {

            var lookdirection = transform.position - cursor.transform.position;
            lookdirection.y = 0;
            var rot = Quaternion.LookRotation(lookdirection);
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * rotationspeed);


        }

    }


    IEnumerator Beat()
    {
        yield return new WaitForSeconds(seconds);
        beat = false;



    }
}
