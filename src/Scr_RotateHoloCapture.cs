/*
 * Turns this object about the vertical axis toward the cursor while the cursor lies within
 * detectangle degrees of its forward direction. The angle test uses the full 3D direction, but the
 * turn ignores height.
 */
using UnityEngine;

public class Scr_RotateHoloCapture : MonoBehaviour
{
    private float distance;

    public Transform cursor;
    
    public GameObject realcursor;
    public float movespeed = 1;
    public float detectangle = 90;

    void Start()
    {
        
        realcursor = GameObject.Find("Realsense Cursor");
        cursor = realcursor.transform;

    }

   
    void FixedUpdate()
    {

        if (Vector3.Angle(this.transform.forward, cursor.transform.position - this.transform.position) < detectangle)
        {
            distance = Vector3.Distance(this.transform.position, cursor.transform.position);

            var lookdirection = cursor.position - transform.position;
            lookdirection.y = 0;
            var rot = Quaternion.LookRotation(lookdirection);
            // Slerp with factor step time × movespeed closes 2% of the remaining angle per 0.02 s
            // step, so a 90° gap shrinks by about 1.8° on the first step.
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * movespeed);

        }
    }
}
