/*
 * Tilts this object about its x and z axes while button ONE is held, according to which side of it
 * the cursor lies on, and eases the tilt back to level on release. rotx and rotz hold the tilt and
 * are applied at the start of each physics step, so a change made in one step shows on the next.
 * Yaw is always reset to 0.
 */
using UnityEngine;

public class Scr_RotateScene : MonoBehaviour
{
    public Transform cursor;

    public GameObject realcursor;

    private float rotx;
    private float rotz;

    bool moving;

    public float movescenespeed = 0.75f;
    public float returnscenespeed = 1.75f;

    public float rotatelimitangle = 15;




    void Start()
    {
        realcursor = GameObject.Find("Realsense Cursor");
        cursor = realcursor.transform;
    }

    void FixedUpdate()
    {
        transform.rotation = Quaternion.Euler(rotx, 0, rotz);

        if (HoloPlaySDK.HoloPlayButton.GetButton(HoloPlaySDK.HP_Button.ONE))
        {
            moving = true;
        }

        else
        {
            moving = false;
        }

        if (moving == true)
        {


            // Measured against the current, already tilted forward axis. A cursor ahead raises
            // rotx by movescenespeed per step up to rotatelimitangle, so 15 ÷ 0.75 = 20 steps
            // reach the limit.
            if (Vector3.Angle(this.transform.forward, cursor.transform.position - this.transform.position) < 75)
            {
                rotx = rotx + movescenespeed;

                if (rotx >= rotatelimitangle)
                {
                    rotx = rotatelimitangle;
                }
                
            }

            // A cursor behind lowers rotx toward −rotatelimitangle; angles from 75° to 105° leave
            // rotx unchanged.
            if (Vector3.Angle(this.transform.forward, cursor.transform.position - this.transform.position) > 105)
            {
                rotx = rotx - movescenespeed;

                if (rotx <= -rotatelimitangle)
                {
                    rotx = -rotatelimitangle;
                }
            }


            // The same bands measured on the right axis drive rotz with the sign reversed: a
            // cursor to the right lowers rotz, and one to the left raises it.
            if (Vector3.Angle(this.transform.right, cursor.transform.position - this.transform.position) < 75)
            {
                rotz = rotz - movescenespeed;

                if (rotz <= -rotatelimitangle)
                {
                    rotz = -rotatelimitangle;
                }
            }

            if (Vector3.Angle(this.transform.right, cursor.transform.position - this.transform.position) > 105)
            {
                rotz = rotz + movescenespeed;

                if (rotz >= rotatelimitangle)
                {
                    rotz = rotatelimitangle;
                }
            }

        }

        // On release, each step moves toward zero by returnscenespeed and stops at zero. E.g. 15
        // reaches 1.0 after 8 steps, then 0.
        if (moving == false)
        {
            if (rotx > 0)
            {
                rotx = rotx - Mathf.Min(rotx, returnscenespeed);
            }

            if (rotx < 0)
            {
                rotx = rotx + Mathf.Min(-rotx, returnscenespeed);
            }

            if (rotz > 0)
            {
                rotz = rotz - Mathf.Min(rotz, returnscenespeed);
            }

            if (rotz < 0)
            {
                rotz = rotz + Mathf.Min(-rotz, returnscenespeed);
            }
        }
    }
}
