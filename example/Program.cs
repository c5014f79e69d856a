// The start: plays the engine's part for the scripts of src/. It builds one scene as a Unity scene
// would wire it, then runs one frame for each line of standard input: the cursor's position as
// three numbers, then the keys held, by Unity's key names or the display's HP_Button names.
using System;
using System.Globalization;
using System.Linq;
using HoloPlaySDK;
using UnityEngine;
using UnityEngine.SceneManagement;

// float.Parse below and the F-formatted numbers printed later read and write a dot as the decimal
// separator on any machine.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
SceneManager.LoadScene("0_Raw");

// The GameObject constructor adds each placed object to Engine.scene, which sends it messages in
// placing order.
GameObject Place(string name, float x, float y, float z)
{
    var obj = new GameObject(name);
    obj.transform.position = new Vector3(x, y, z);
    return obj;
}

// The stub's collider is a box of this full size centred on the object, so the cursor's 0.5 cube
// reaches 0.25 each way.
Collider Box(GameObject obj, float x, float y, float z)
{
    var box = obj.AddComponent<Collider>();
    box.size = new Vector3(x, y, z);
    return box;
}

var cursor = Place("Realsense Cursor", 0, 0, 0);
cursor.tag = "Cursor";
// Engine sends OnTriggerEnter only for pairs where one side is a trigger, so this flag is what
// lets the cursor touch the untriggered boxes below.
Box(cursor, 0.5f, 0.5f, 0.5f).isTrigger = true;

Box(Place("Ground", 0, -5, 0), 40, 1, 40);
for (int i = 0; i < 3; i++)
{
    Box(Place("Grid " + i, 4 + i, -4.4f, 4), 1, 0.2f, 1).gameObject.tag = "Grid";
}
Place("Grid Piece", 5, -3, 4).AddComponent<Scr_MovetoGridSpot>();

// The second box's F4 corner is the platform above the cursor, so that box follows the cursor.
var platform = Place("Platform", 0, 1, 0).AddComponent<Scr_Platform>();
var box = Place("Box", -5, 0, 0).AddComponent<DocFauxLines>();
var movingBox = Place("Moving Box", -5, 0, 0).AddComponent<DocFauxLines_Update>();
(box.beam = box.gameObject.AddComponent<LineRenderer>()).positionCount = 16;
(movingBox.beam = movingBox.gameObject.AddComponent<LineRenderer>()).positionCount = 16;
// The placing below reads this order: bit 0 of i picks x, bit 1 picks y, and the first four are
// the back, at z -1.
string[] corners = { "B1", "B2", "B3", "B4", "F1", "F2", "F3", "F4" };
for (int i = 0; i < 8; i++)
{
    // Example: i 5 (F2) gives x -4, y -1 and z 1; the eight corners span x -6 to -4, and y and z
    // -1 to 1.
    var corner = Place(corners[i], -6 + 2 * (i % 2), -1 + 2 * (i / 2 % 2), i < 4 ? -1 : 1).transform;
    // A name with no public field of that name makes GetField return null and this call throw.
    typeof(DocFauxLines).GetField(corners[i]).SetValue(box, corner);
    typeof(DocFauxLines_Update).GetField(corners[i]).SetValue(movingBox, i == 7 ? platform.transform : corner);
}

// Components added to the prefab from here on get no Awake, since AddComponent awakens only
// objects in the scene; Instantiate awakens the clones' copies.
var ball = Engine.Prefab(new GameObject("Ball"));
Box(ball, 0.5f, 0.5f, 0.5f).isTrigger = true;
var escort = ball.AddComponent<Scr_EscortBall>();
(escort.anim = ball.AddComponent<Animator>()).enabled = false;
Place("Spawner", 8, 0, 0).AddComponent<Scr_BallSpawner>().ball = ball;
Box(Place("End", 8, 0, 0), 1, 1, 1).gameObject.tag = "End";

var gun = Place("Gun", 0, 0, 0).AddComponent<Scr_Shooting>();
gun.beam = gun.gameObject.AddComponent<LineRenderer>();
gun.bullet = Engine.Prefab(new GameObject("Bullet"));
gun.bullet.AddComponent<Scr_Bullet>();
Box(Place("Target", 0, 0, 12), 20, 20, 1);

Place("Pilot", 0, -3, -6).AddComponent<Scr_HoloPilotParent>();
var holoCapture = Place("HoloPlay Capture", 0, 0, 0);
holoCapture.AddComponent<HoloPlay>();
holoCapture.AddComponent<Scr_HoloPlayManipulation>();
Place("Character", -3, 0, -3).AddComponent<Scr_CharacterFollow>().bone = Place("Head", -3, 1, -3).transform;
var caption = Place("Caption", 0, 4, 0).AddComponent<Scr_ToggleText>();
caption.text = caption.gameObject.AddComponent<Renderer>();
Place("Scene Toggle", 0, 0, 0).AddComponent<SceneToggle>();
Place("Quit", 0, 0, 0).AddComponent<EsctoQuit>();
Place("Follower", -4, -3, 4).AddComponent<Scr_MovetoPosition>();
Box(Place("Jumper", 0, 0, -4), 1, 1, 1).gameObject.AddComponent<Scr_MovetoRandom>();
Place("Capture", 0, 0, 0).AddComponent<Scr_RotateHoloCapture>();
Place("Scene Root", 0, 0, 0).AddComponent<Scr_RotateScene>();

string line;
// Stops at the end of input, or after the frame in which Application.Quit sets Engine.quit.
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    // The end event of the ball's clip: AnimEnd is called the frame after its animator turned on.
    foreach (var ended in Engine.scene.Select(g => g.GetComponent("Scr_EscortBall") as Scr_EscortBall).Where(e => e != null && e.anim.enabled).ToList())
    {
        ended.AnimEnd();
    }
    // A line with fewer than three words, or a number float.Parse can't read, throws and ends the
    // run.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    cursor.transform.position = new Vector3(float.Parse(words[0]), float.Parse(words[1]), float.Parse(words[2]));
    // Words that name an HP_Button become "joystick button N" with that value, as the
    // HoloPlayButton stub reads them; others, such as escape or 2, pass on as Unity key names.
    Engine.Frame(words.Skip(3).Select(k => Enum.GetNames<HP_Button>().Contains(k) ? "joystick button " + (int)Enum.Parse<HP_Button>(k) : k).ToArray());

    Console.WriteLine($"frame {Time.frameCount}, scene {SceneManager.GetActiveScene().name}");
    foreach (var obj in Engine.scene)
    {
        var shown = $"  {obj.name} {obj.transform.position} {obj.transform.rotation}";
        if (obj.GetComponent("LineRenderer") is LineRenderer beam)
        {
            shown += " beam" + string.Concat(Enumerable.Range(0, beam.positionCount).Select(i => " " + beam.GetPosition(i)));
        }
        if (obj.GetComponent("HoloPlay") is HoloPlay holo)
        {
            shown += $" size {holo.size:F3} fov {holo.fov:F2} nearClip {holo.nearClip:F3}";
        }
        // GetComponent compares exact type names, so this skips a LineRenderer and reports only
        // plain Renderer components.
        if (obj.GetComponent("Renderer") is Renderer text)
        {
            shown += text.enabled ? " text shown" : " text hidden";
        }
        if (obj.GetComponent("Animator") is Animator anim)
        {
            shown += anim.enabled ? " animator on" : " animator off";
        }
        Console.WriteLine(shown);
    }
}
