/*
 * Flips a renderer on and off when key 2 or HoloPlay button TWO is pressed; it starts visible.
 */
using UnityEngine;

public class Scr_ToggleText : MonoBehaviour
{
    public Renderer text;
    bool toggle = true;


    


    void Update()
    {
        if (Input.GetKeyDown("2") || HoloPlaySDK.HoloPlayButton.GetButtonDown(HoloPlaySDK.HP_Button.TWO)) {


            toggle = !toggle;

                }


        // The renderer is set from toggle on every frame, so a change to it made elsewhere is
        // undone on the next Update.
        if (toggle == true) {

            text.enabled = true;
        }

        if (toggle == false)
        {
            text.enabled = false;
        }
    }
}
