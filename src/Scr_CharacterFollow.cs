/*
 * Aims one bone at the scene cursor after animation has run, but only while the cursor lies within
 * detectangle degrees of this object's forward direction; the default of 90 covers the front half.
 */
using UnityEngine;

public class Scr_CharacterFollow : MonoBehaviour
{
    public Transform cursor;
    public GameObject realcursor;
    public Transform bone;
   
    public Vector3 OffsetBone1;
   
    public float detectangle = 90;

    void Start()
    {
        // Start throws if no object has this name, because .transform is read from the result.
        realcursor = GameObject.Find("Realsense Cursor");
        cursor = realcursor.transform;
    }

    void LateUpdate()
    {
        if (Vector3.Angle(this.transform.forward, cursor.transform.position - this.transform.position) < detectangle)
        {
            bone.transform.LookAt(cursor);
           
            // The offset is multiplied on the right, so it turns the bone in its own axes after
            // LookAt has aimed it.
            bone.transform.rotation *= Quaternion.Euler(OffsetBone1);
        }

    }
}
