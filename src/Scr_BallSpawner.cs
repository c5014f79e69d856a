/*
 * Spawns the ball prefab at this object's pose repeatedly. Each spawn waits a random time between
 * second1 and second2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scr_BallSpawner : MonoBehaviour
{
    public GameObject ball;
    public float second1 = 1.5f;
    public float second2 = 3.5f;

    // Use this for initialization
	void Start ()
    {
        StartCoroutine(Ball());
    }
	
    IEnumerator Ball()
    {
        yield return new WaitForSeconds(Random.Range(second1, second2));

        Instantiate(ball, transform.position, transform.rotation);

        // A new coroutine is started after each spawn, so the cycle never ends.
        StartCoroutine(Ball());
    }
}
