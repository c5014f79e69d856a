/*
 * Cycles through eleven named scenes in a fixed order. Awake turns the active scene's name into an
 * index from 0 to 10. Update then steps that index down with key "3" or HoloPlay button THREE, and
 * up with key "4" or button FOUR. It wraps at both ends and loads the scene whose name matches the
 * new index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using HoloPlaySDK;

public class SceneToggle : MonoBehaviour
{
    /// <summary>
    /// Index of the current scene in the cycle. It is worked out again in Awake from the scene
    /// name, not carried between loads. If the name matches none of the eleven, it stays at the
    /// default 0.
    /// </summary>
    int sceneno;
    // Use this for initialization
    void Awake() {
        Scene scene = SceneManager.GetActiveScene();
        string sceneName = scene.name;

        // Each name check is independent, so at most one can match and set the index.
        if (sceneName == "0_Raw")
        { sceneno = 0; }
        if (sceneName == "1_Touch")
        { sceneno = 1; }
        if (sceneName == "2_MovetoCursor")
        { sceneno = 2; }
        if (sceneName == "3_RotateView")
        { sceneno = 3; }
        if (sceneName == "4_Physics")
        { sceneno = 4; }
        if (sceneName == "5_Shoot")
        { sceneno = 5; }
        if (sceneName == "6_Escort")
        { sceneno = 6; }
        if (sceneName == "7_MoveCamera")
        { sceneno = 7; }
        if (sceneName == "8_Grid")
        { sceneno = 8; }
        if (sceneName == "9_HoloCamModifying")
        { sceneno = 9; }
        if (sceneName == "10_CharacterFollow")
        { sceneno = 10; }

    }

    // Update is called once per frame
    void Update()
    {
        // This outer test makes sure a scene loads only on a frame where a step input went down.
        // If both a down and an up input fire in the same frame, they cancel out and the current
        // scene reloads.
        if (Input.GetKeyDown("3")||Input.GetKeyDown("4")||HoloPlayButton.GetButtonDown(HP_Button.THREE)|| HoloPlayButton.GetButtonDown(HP_Button.FOUR))
        {
            if (Input.GetKeyDown("3")|| HoloPlayButton.GetButtonDown(HP_Button.THREE))
            {
                sceneno = sceneno - 1;
            }
            if (Input.GetKeyDown("4")|| HoloPlayButton.GetButtonDown(HP_Button.FOUR))
            {
                sceneno = sceneno + 1;
            }
            // The index wraps around. From 10, pressing 4 gives 11, which becomes 0 and loads
            // "0_Raw". From 0, pressing 3 gives -1, which becomes 10.
            if (sceneno >= 11)
            {
                sceneno = 0;
            }
            if (sceneno <= -1)
            {
                sceneno = 10;
            }

            // The index is now always 0–10, so exactly one of these loads runs.
            if (sceneno == 0)
            {
                SceneManager.LoadScene("0_Raw");
            }
            if (sceneno == 1)
            {
                SceneManager.LoadScene("1_Touch");
            }
            if (sceneno == 2)
            {
                SceneManager.LoadScene("2_MovetoCursor");
            }
            if (sceneno == 3)
            {
                SceneManager.LoadScene("3_RotateView");
            }
            if (sceneno == 4)
            {
                SceneManager.LoadScene("4_Physics");
            }
            if (sceneno == 5)
            {
                SceneManager.LoadScene("5_Shoot");
            }
            if (sceneno == 6)
            {
                SceneManager.LoadScene("6_Escort");
            }
            if (sceneno == 7)
            {
                SceneManager.LoadScene("7_MoveCamera");
            }
            if (sceneno == 8)
            {
                SceneManager.LoadScene("8_Grid");
            }
            if (sceneno == 9)
            {
                SceneManager.LoadScene("9_HoloCamModifying");
            }
            if (sceneno == 10)
            {
                SceneManager.LoadScene("10_CharacterFollow");
            }

        }
        
        

    }
}
