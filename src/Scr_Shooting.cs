/*
 * Keeps this object on the cursor, spawns a bullet every physics step while button ONE is held,
 * and draws a beam from here to the point that a ray along world forward hit.
 */
using UnityEngine;

public class Scr_Shooting : MonoBehaviour
{
    RaycastHit hit;

    Vector3 target;
    public LineRenderer beam;
    public GameObject bullet;
    public float raydistance = 25;
    public GameObject realcursor;


    void Start()
    {
        realcursor = GameObject.Find("Realsense Cursor");

        beam.enabled = true;
    }

    void FixedUpdate()
    {
        transform.position = realcursor.transform.position;

        if (HoloPlaySDK.HoloPlayButton.GetButton(HoloPlaySDK.HP_Button.ONE)) {


            // Spawns use the prefab's own rotation, not this object's. At a 0.02 s step that is 50
            // bullets for each second the button is held.
            Instantiate(bullet, this.transform.position, bullet.transform.rotation);

        }


        // Vector3.forward is the world z axis, so the ray ignores this object's rotation.
        if (Physics.Raycast(transform.position, Vector3.forward, out hit, raydistance))
        {
            target = hit.point;

        }


        Debug.Log(hit.point);
        beam.SetPosition(0, transform.position);
        // On a miss, target keeps its previous value, so the beam ends at the last hit point.
        beam.SetPosition(1, target);
    }
}
