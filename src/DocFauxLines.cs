/*
 * Draws a wireframe box through eight corner transforms with one LineRenderer, setting its 16
 * points once in Start. The B corners form one face, the F corners the other, and the path walks
 * both faces before joining them.
 */
using UnityEngine;

public class DocFauxLines : MonoBehaviour
{
    public LineRenderer beam;
    public Transform B1, B2, B3, B4, F1, F2, F3, F4;


    // Use this for initialization
    private void Start()
    {
        beam.enabled = true;
        // The 16 points make 15 segments: the back ring (0–4), the front ring (4–9), then F3→B3,
        // B4→F4 and F2→B2 to join the faces. Three edges are drawn twice. The renderer needs at
        // least 16 positions, and corners moved later are not followed.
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
