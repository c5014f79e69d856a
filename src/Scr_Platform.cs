/*
 * Keeps this object yrise units above the cursor by copying the cursor position on every physics
 * step, with no smoothing.
 */
using UnityEngine;

public class Scr_Platform : MonoBehaviour
{
    public GameObject realcursor;
    public float yrise = 1;

    void Start()
    {
        realcursor = GameObject.Find("Realsense Cursor");
    }

    void FixedUpdate()
    {
       

        this.transform.position = new Vector3(realcursor.transform.position.x, realcursor.transform.position.y + yrise, realcursor.transform.position.z);
    }
}
