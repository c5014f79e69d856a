/*
 * Moves a bullet along its own forward axis at bulletspeed units per second each physics step, and
 * destroys it a set number of seconds after its first step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scr_Bullet : MonoBehaviour
{
    public float seconds = 1.5f;
    public float bulletspeed = 75;

    void FixedUpdate()
    {
        transform.Translate(Vector3.forward * bulletspeed * Time.deltaTime);
        // A new timer starts on every step, and the earliest one finishes first, so with the
        // defaults the bullet travels about 75 × 1.5 = 112.5 units before it is removed.
        StartCoroutine(Wait());
    }




    IEnumerator Wait()
    {
        yield return new WaitForSeconds(seconds);
        Destroy(this.gameObject);
        
    }
}
