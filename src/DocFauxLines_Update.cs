/*
 * Draws the same eight-corner wireframe as a one-shot version, but rewrites the LineRenderer
 * points on every physics step, so the outline follows the corner transforms as they move.
 */
using UnityEngine;

public class DocFauxLines_Update : MonoBehaviour
{
    public LineRenderer beam;
    public Transform B1, B2, B3, B4, F1, F2, F3, F4;


    // Use this for initialization
    private void Start()
    {
        // The renderer is switched on once, and FixedUpdate supplies the points.
        beam.enabled = true;
    }

    private void FixedUpdate()
    {
        // The path matches the one-shot version: back ring, front ring, then three joining edges,
        // giving 16 points. It runs at the fixed physics rate rather than once per rendered frame.
        beam.SetPosition(0, B1.transform.position);
        beam.SetPosition(1, B2.transform.position);
        beam.SetPosition(2, B4.transform.position);
        beam.SetPosition(3, B3.transform.position);
        beam.SetPosition(4, B1.transform.position);
        beam.SetPosition(5, F1.transform.position);
        beam.SetPosition(6, F2.transform.position);
        beam.SetPosition(7, F4.transform.position);
        beam.SetPosition(8, F3.transform.position);
        beam.SetPosition(9, F1.transform.position);
        beam.SetPosition(10, F3.transform.position);
        beam.SetPosition(11, B3.transform.position);
        beam.SetPosition(12, B4.transform.position);
        beam.SetPosition(13, F4.transform.position);
        beam.SetPosition(14, F2.transform.position);
        beam.SetPosition(15, B2.transform.position);
    }
}
