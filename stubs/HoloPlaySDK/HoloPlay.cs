// Stand-in for the HoloPlay SDK's HoloPlay component and HoloPlayButton, written from what src/
// calls. The display is a device that can't be had here: HoloPlay holds the view's size, fov and
// nearClip and renders nothing, and the display's buttons are read through Input as the joystick
// buttons numbered by the HP_Button values.
using UnityEngine;

namespace HoloPlaySDK
{
    public class HoloPlay : MonoBehaviour
    {
        public float size = 5;
        public float fov = 14;
        public float nearClip = 0.5f;
    }

    public static class HoloPlayButton
    {
        public static bool GetButton(HP_Button button) => Input.GetKey("joystick button " + (int)button);

        public static bool GetButtonDown(HP_Button button) => Input.GetKeyDown("joystick button " + (int)button);
    }
}
