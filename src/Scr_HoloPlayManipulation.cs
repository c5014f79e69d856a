/*
 * While button ONE is held, lowers or raises the size, fov and nearClip settings of the HoloPlay
 * component on this object, depending on where the cursor lies relative to this object's forward
 * axis. Settings fall when the cursor is ahead and rise when it is behind. All three are then
 * clamped on every frame. The steps are fixed amounts per frame, not scaled by time.
 */
using UnityEngine;
using HoloPlaySDK;

public class Scr_HoloPlayManipulation : MonoBehaviour
{
    private HoloPlay Script;

    public Transform cursor;
    public GameObject realcursor;
    public float sizezoomspeed = 0.001f;
    public float fovzoomspeed = 0.25f;
    public float clipzoomspeed = 0.015f;

    void Start()
    {
        realcursor = GameObject.Find("Realsense Cursor");
        cursor = realcursor.transform;
        // Looked up by type name on this same GameObject; every Update dereferences it.
        Script = this.gameObject.GetComponent("HoloPlay") as HoloPlay;
    }

    
    void Update()
    {

        // The four tests overlap. Under 35° both this block and the next run, so the step doubles,
        // and from 35° to 75° it applies once. From 75° to 105° nothing changes, above 105° values
        // rise once, and above 145° they rise twice. E.g. at 20° a size of 10 becomes 9.998 in one
        // frame.
        if (HoloPlayButton.GetButton(HP_Button.ONE) && Vector3.Angle(this.transform.forward, cursor.transform.position - this.transform.position) < 75)
        {
            Script.size = Script.size - sizezoomspeed;
            Script.fov = Script.fov - fovzoomspeed;
            Script.nearClip = Script.nearClip - clipzoomspeed;
        }

        if (HoloPlayButton.GetButton(HP_Button.ONE) && Vector3.Angle(this.transform.forward, cursor.transform.position - this.transform.position) < 35)
        {
            Script.size = Script.size - sizezoomspeed;
            Script.fov = Script.fov - fovzoomspeed;
            Script.nearClip = Script.nearClip - clipzoomspeed;
        }


        if (HoloPlayButton.GetButton(HP_Button.ONE) && Vector3.Angle(this.transform.forward, cursor.transform.position - this.transform.position) > 105)
        {
            Script.size = Script.size + sizezoomspeed;
            Script.fov = Script.fov + fovzoomspeed;
            Script.nearClip = Script.nearClip + clipzoomspeed;
        }

        if (HoloPlayButton.GetButton(HP_Button.ONE) && Vector3.Angle(this.transform.forward, cursor.transform.position - this.transform.position) > 145)
        {
            Script.size = Script.size + sizezoomspeed;
            Script.fov = Script.fov + fovzoomspeed;
            Script.nearClip = Script.nearClip + clipzoomspeed;
        }

        // Clamping runs whether or not the button is held, so values set elsewhere are also forced
        // into size 3–16, fov 7–50 and nearClip −1 to 2.
        if (Script.size < 3)
        {
            Script.size = 3;
        }

        if (Script.size > 16)
        {
            Script.size = 16;
        }

        if (Script.fov < 7)
        {
            Script.fov = 7;
        }

        if (Script.fov > 50)
        {
            Script.fov = 50;
        }

        if (Script.nearClip < -1)
        {
            Script.nearClip = -1;
        }

        if (Script.nearClip > 2)
        {
            Script.nearClip = 2;
        }

    }
}
