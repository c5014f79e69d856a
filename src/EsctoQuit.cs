using UnityEngine;

public class EsctoQuit : MonoBehaviour {


	// Update is called once per frame
	void Update () {
        // GetKey stays true on every frame the key is held.
        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }
    }
}
