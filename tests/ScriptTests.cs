using System.Linq;
using HoloPlaySDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds a small scene the way example/ does and steps the scripts through the stand-in's loop.
public class ScriptTests
{
    /// <summary>
    /// The name under which the HoloPlayButton stub sees the HP_Button whose value is 0.
    /// </summary>
    const string One = "joystick button 0";
    readonly GameObject cursor;

    public ScriptTests()
    {
        // Reset must come before any Place, since an object joins Engine.scene in its constructor
        // and Reset would drop it.
        Engine.Reset();
        SceneManager.LoadScene("0_Raw");
        cursor = Place("Realsense Cursor", 0, 0, 0);
        cursor.tag = "Cursor";
        cursor.AddComponent<Collider>().isTrigger = true;
    }

    static GameObject Place(string name, float x, float y, float z)
    {
        var obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    static T Add<T>(float x, float y, float z) where T : Component, new() => Place(typeof(T).Name, x, y, z).AddComponent<T>();

    /// <summary>
    /// The same keys are held in every frame of a run, so GetKeyDown sees them as new in its first
    /// frame only, and not even then if the previous run held them.
    /// </summary>
    static void Run(int frames, params string[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(keys);
        }
    }

    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, got {actual}");

    void MoveCursor(float x, float y, float z) => cursor.transform.position = new Vector3(x, y, z);

    /// <summary>
    /// Places the corners at x 10 + i % 2, y i / 2 % 2 and z i / 4, so F2 (i 5) lands at (11, 0,
    /// 1), and returns them in name order.
    /// </summary>
    static Transform[] Corners(Component lines)
    {
        var beam = lines.gameObject.AddComponent<LineRenderer>();
        beam.positionCount = 16;
        lines.GetType().GetField("beam").SetValue(lines, beam);
        return "B1 B2 B3 B4 F1 F2 F3 F4".Split(' ').Select((name, i) =>
        {
            var corner = Place(name, 10 + i % 2, i / 2 % 2, i / 4).transform;
            lines.GetType().GetField(name).SetValue(lines, corner);
            return corner;
        }).ToArray();
    }

    /// <summary>
    /// The corner index for each of the 16 beam points; F4 (7) appears at points 7 and 13, which
    /// the moved-corner test reads.
    /// </summary>
    static readonly int[] strip = { 0, 1, 3, 2, 0, 4, 5, 7, 6, 4, 6, 2, 3, 7, 5, 1 };

    [Fact]
    public void DocFauxLinesDrawsTheSixteenPointStrip()
    {
        var lines = Add<DocFauxLines>(0, 0, 0);
        var corners = Corners(lines);
        Run(1);
        for (int i = 0; i < 16; i++)
        {
            Near(corners[strip[i]].position, lines.beam.GetPosition(i));
        }
    }

    [Fact]
    public void DocFauxLines_UpdateFollowsAMovedCorner()
    {
        var lines = Add<DocFauxLines_Update>(0, 0, 0);
        var corners = Corners(lines);
        Run(1);
        corners[7].position = new Vector3(20, 5, 5);
        Run(1);
        Near(corners[7].position, lines.beam.GetPosition(7));
        Near(corners[7].position, lines.beam.GetPosition(13));
    }

    [Fact]
    public void EsctoQuitQuitsOnEscape()
    {
        Add<EsctoQuit>(0, 0, 0);
        Run(1, "2");
        Assert.False(Engine.quit);
        Run(1, "escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SceneToggleStepsThroughTheScenes()
    {
        Add<SceneToggle>(0, 0, 0);
        Run(1, "4");
        Assert.Equal("1_Touch", SceneManager.GetActiveScene().name);
        Run(1, "joystick button 2");
        Assert.Equal("2_MovetoCursor", SceneManager.GetActiveScene().name);
        Run(1, "3");
        Assert.Equal("1_Touch", SceneManager.GetActiveScene().name);
        Run(1, "joystick button 3");
        Assert.Equal("0_Raw", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The rows: 3 from the first scene wraps to the last, 4 from the last wraps to the first, both
    /// keys together keep the scene, and an unknown name counts as scene 0, so 4 gives 1_Touch.
    /// </summary>
    [Theory]
    [InlineData("0_Raw", "3", "10_CharacterFollow")]
    [InlineData("10_CharacterFollow", "4", "0_Raw")]
    [InlineData("5_Shoot", "3 4", "5_Shoot")]
    [InlineData("Unknown", "4", "1_Touch")]
    public void SceneToggleWrapsAndCountsAnUnknownSceneAsZero(string scene, string keys, string loaded)
    {
        SceneManager.LoadScene(scene);
        Add<SceneToggle>(0, 0, 0);
        Run(1, keys.Split(' '));
        Assert.Equal(loaded, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Scr_BallSpawnerSpawnsBallsSecondsApart()
    {
        var spawner = Add<Scr_BallSpawner>(3, 0, 0);
        spawner.ball = Engine.Prefab(new GameObject("Ball"));
        // The first entry is the time of frame 1, and an entry is added each time the clone count
        // reaches the list's length, so the delay before the first spawn is checked as a gap too.
        var spawned = new System.Collections.Generic.List<float> { 0.02f };
        for (int i = 0; i < 500; i++)
        {
            Run(1);
            var balls = Engine.scene.Where(g => g.name == "Ball(Clone)").ToList();
            if (balls.Count == spawned.Count)
            {
                spawned.Add(Time.time);
                Near(spawner.transform.position, balls.Last().transform.position);
            }
        }
        Assert.True(spawned.Count > 2);
        // 500 frames make 10 s, and every gap must lie between 1.49 and 3.53 s.
        Assert.All(spawned.Zip(spawned.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 1.49f, 3.53f));
    }

    [Fact]
    public void Scr_BulletFliesForwardAndIsGoneAfterSeconds()
    {
        var prefab = Engine.Prefab(new GameObject("Bullet"));
        prefab.AddComponent<Scr_Bullet>();
        // Euler(0, 90, 0) turns forward to +x, so the expected (3, 5, 0) after two frames means
        // 1.5 units a frame, or 75 a second.
        var bullet = Object.Instantiate(prefab, new Vector3(0, 5, 0), Quaternion.Euler(0, 90, 0));
        Run(2);
        Near(new Vector3(3, 5, 0), bullet.transform.position);
        // The bullet is still present at 72 frames (1.44 s) and gone by 82 (1.64 s); Destroy takes
        // effect at the end of its frame.
        Run(70);
        Assert.Contains(bullet, Engine.scene);
        Run(10);
        Assert.DoesNotContain(bullet, Engine.scene);
    }

    [Fact]
    public void Scr_CharacterFollowTurnsTheBoneToTheCursorWithinDetectangle()
    {
        var follow = Add<Scr_CharacterFollow>(0, 0, 0);
        follow.bone = Place("Bone", 0, 1, 0).transform;
        follow.OffsetBone1 = new Vector3(0, 30, 0);
        // With the cursor straight ahead, the bone faces forward turned by the 30° yaw of
        // OffsetBone1, and it keeps that direction when the cursor moves behind it.
        MoveCursor(0, 1, 5);
        Run(1);
        Near(Quaternion.Euler(0, 30, 0) * Vector3.forward, follow.bone.forward);
        MoveCursor(5, 1, -5);
        Run(1);
        Near(Quaternion.Euler(0, 30, 0) * Vector3.forward, follow.bone.forward);
    }

    static Scr_EscortBall Ball(float x)
    {
        var ball = Add<Scr_EscortBall>(x, 0, 0);
        ball.gameObject.AddComponent<Collider>().isTrigger = true;
        (ball.anim = ball.gameObject.AddComponent<Animator>()).enabled = false;
        return ball;
    }

    [Fact]
    public void Scr_EscortBallStartsItsEndAnimationAtEndAndAnimEndRemovesIt()
    {
        var ball = Ball(5);
        var end = Place("End", 8, 0, 0);
        end.tag = "End";
        end.AddComponent<Collider>();
        // End sits 3 units off, beyond the 1-unit reach of two default boxes, so no trigger fires
        // until End is moved onto the ball.
        Run(1);
        Assert.False(ball.anim.enabled);
        end.transform.position = ball.transform.position;
        Run(1);
        Assert.True(ball.anim.enabled);
        // Called by hand; the ball leaves the scene at the end of the next frame.
        ball.AnimEnd();
        Run(1);
        Assert.DoesNotContain(ball.gameObject, Engine.scene);
    }

    [Fact]
    public void Scr_EscortBallAndScr_MovetoRandomIgnoreOtherTags()
    {
        var ball = Ball(5);
        var jumper = Jumper(-5);
        Place("Other", 5, 0, 0).AddComponent<Collider>().isTrigger = true;
        Place("Other", -5, 0, 0).AddComponent<Collider>().isTrigger = true;
        Run(10);
        Assert.False(ball.anim.enabled);
        Near(new Vector3(-5, 0, 0), jumper.transform.position);
    }

    [Fact]
    public void Scr_HoloPilotParentHoversAndFollowsTheCursorBehind()
    {
        var pilot = Add<Scr_HoloPilotParent>(0, 0, 0);
        Place("Ground", 0, -5, 0).AddComponent<Collider>().size = new Vector3(20, 1, 20);
        MoveCursor(-2, -3, -5);
        Run(1);
        // -0.3 after one frame is a tenth of the way from 0 to the cursor's y of -3; z stays 0
        // until One is held.
        Assert.Equal(-0.3f, pilot.transform.position.y, 3);
        Run(200);
        Assert.Equal(-3f, pilot.transform.position.y, 3);
        Assert.Equal(0f, pilot.transform.position.z, 3);
        Run(1, One);
        Assert.True(pilot.transform.position.z < -0.19f);
        Assert.True(pilot.transform.forward.x > 0);
    }

    HoloPlay Holo()
    {
        var holo = Add<HoloPlay>(0, 0, 0);
        holo.size = 5;
        holo.fov = 14;
        holo.nearClip = 0.5f;
        holo.gameObject.AddComponent<Scr_HoloPlayManipulation>();
        return holo;
    }

    static void View(HoloPlay holo, float size, float fov, float nearClip)
    {
        Assert.Equal(size, holo.size, 4);
        Assert.Equal(fov, holo.fov, 4);
        Assert.Equal(nearClip, holo.nearClip, 4);
    }

    [Fact]
    public void Scr_HoloPlayManipulationZoomsInAheadAndOutBehind()
    {
        var holo = Holo();
        // With the cursor ahead, one frame holding One changes size by -0.001, fov by -0.25 and
        // nearClip by -0.015; behind, two frames add twice that, giving 5.001, 14.25 and 0.515.
        MoveCursor(5, 0, 5);
        Run(1, One);
        View(holo, 4.999f, 13.75f, 0.485f);
        MoveCursor(5, 0, -5);
        Run(2, One);
        View(holo, 5.001f, 14.25f, 0.515f);
    }

    [Fact]
    public void Scr_HoloPlayManipulationDoublesInTheInnerBandsAndClamps()
    {
        var holo = Holo();
        // At x 0 the steps double to 0.002, 0.5 and 0.03 a frame.
        MoveCursor(0, 0, 5);
        Run(1, One);
        View(holo, 4.998f, 13.5f, 0.47f);
        MoveCursor(0, 0, -5);
        Run(1, One);
        View(holo, 5, 14, 0.5f);
        // 7000 frames cover the slowest change, size from 5 to 16 at 0.002 a frame (5500 frames);
        // the limits are 16, 50 and 2 behind, and 3, 7 and -1 ahead.
        Run(7000, One);
        View(holo, 16, 50, 2);
        MoveCursor(0, 0, 5);
        Run(7000, One);
        View(holo, 3, 7, -1);
    }

    static Scr_MovetoGridSpot GridSpot()
    {
        Place("Cell", 3, -5, 0).AddComponent<Collider>().gameObject.tag = "Grid";
        Place("Floor", 6, -5, 0).AddComponent<Collider>();
        return Add<Scr_MovetoGridSpot>(0, -3.75f, 0);
    }

    [Fact]
    public void Scr_MovetoGridSpotSnapsAboveTheGridCellUnderTheCursor()
    {
        var spot = GridSpot();
        // The cursor first rests on the piece for a frame with no key held, then One over the cell
        // moves the piece above it, to (3, -3.75, 0).
        MoveCursor(0, -3.75f, 0);
        Run(1);
        MoveCursor(3, -3.75f, 0);
        Run(1, One);
        Near(new Vector3(3, -3.75f, 0), spot.transform.position);
    }

    [Fact]
    public void Scr_MovetoGridSpotSnapsNeitherUnarmedNorOntoAnUntaggedCell()
    {
        var spot = GridSpot();
        // One over the cell before the cursor has been on the piece, then One over the untagged
        // floor after 40 frames (0.8 s) on it, both leave the piece in place.
        MoveCursor(3, -3.75f, 0);
        Run(1, One);
        MoveCursor(0, -3.75f, 0);
        Run(40);
        MoveCursor(6, -3.75f, 0);
        Run(1, One);
        Near(new Vector3(0, -3.75f, 0), spot.transform.position);
    }

    [Fact]
    public void Scr_MovetoPositionFollowsTheCursorOnceTouched()
    {
        var follower = Add<Scr_MovetoPosition>(0, 0, 0);
        // At 3 units away the follower does not move in five frames; after one frame with the
        // cursor 0.3 away, it follows to (3, 1, 0) within 200 frames.
        MoveCursor(3, 0, 0);
        Run(5);
        Near(new Vector3(0, 0, 0), follower.transform.position);
        MoveCursor(0.3f, 0, 0);
        Run(1);
        MoveCursor(3, 1, 0);
        Run(200);
        Near(new Vector3(3, 1, 0), follower.transform.position);
    }

    [Fact]
    public void Scr_MovetoPositionSettlesAndStopsBelowTouchfloorrange()
    {
        var follower = Add<Scr_MovetoPosition>(0, 0, 0);
        Run(1);
        // With the cursor at y -6, the follower settles at y -3.92 within 100 frames.
        MoveCursor(0, -6, 0);
        Run(100);
        Near(new Vector3(0, -3.92f, 0), follower.transform.position);
    }

    static Scr_MovetoRandom Jumper(float x)
    {
        var jumper = Add<Scr_MovetoRandom>(x, 0, 0);
        jumper.gameObject.AddComponent<Collider>();
        return jumper;
    }

    [Fact]
    public void Scr_MovetoRandomMovesTowardAPointInItsBoxWhenTouched()
    {
        var jumper = Jumper(10);
        Run(5);
        Near(new Vector3(10, 0, 0), jumper.transform.position);
        // The cursor placed on the jumper overlaps its collider; 30 frames later the jumper lies
        // within x ±5.1, y -3 to 0.5 and z ±5.
        MoveCursor(10, 0, 0);
        Run(30);
        var p = jumper.transform.position;
        Assert.InRange(p.x, -5.1f, 5.1f);
        Assert.InRange(p.y, -3, 0.5f);
        Assert.InRange(p.z, -5, 5);
    }

    [Fact]
    public void Scr_MovetoRandomStopsWhenItsTimerEnds()
    {
        var jumper = Jumper(10);
        // At movespeed 0.5, after 45 frames (0.9 s) the jumper is between x 5 and 9.9, and it
        // stays put through 10 more frames.
        jumper.movespeed = 0.5f;
        MoveCursor(10, 0, 0);
        Run(45);
        var p = jumper.transform.position;
        Run(10);
        Assert.InRange(p.x, 5, 9.9f);
        Near(p, jumper.transform.position);
    }

    [Fact]
    public void Scr_PlatformKeepsYriseAboveTheCursor()
    {
        var platform = Add<Scr_Platform>(0, 0, 0);
        MoveCursor(1, 2, 3);
        Run(1);
        Near(new Vector3(1, 3, 3), platform.transform.position);
    }

    [Fact]
    public void Scr_RotateHoloCaptureTurnsItsYawToACursorWithinDetectangle()
    {
        var capture = Add<Scr_RotateHoloCapture>(0, 0, 0);
        // A cursor behind and to the left leaves the capture facing +z; at (5, 3, 5) it turns
        // within 400 frames (8 s) to a 45° yaw.
        MoveCursor(-5, 3, -5);
        Run(10);
        Near(Vector3.forward, capture.transform.forward);
        MoveCursor(5, 3, 5);
        Run(400);
        Near(new Vector3(0.7071f, 0, 0.7071f), capture.transform.forward);
    }

    [Fact]
    public void Scr_RotateSceneTiltsTowardTheCursorAndReturnsLevel()
    {
        var scene = Add<Scr_RotateScene>(0, 0, 0);
        MoveCursor(5, 0, 5);
        // Four frames with One held dip both forward and right below level; 20 frames without it
        // bring them back.
        Run(4, One);
        Assert.True(scene.transform.forward.y < -0.01f && scene.transform.right.y < -0.01f);
        Run(20);
        Near(Vector3.forward, scene.transform.forward);
        Near(Vector3.right, scene.transform.right);
    }

    [Fact]
    public void Scr_RotateSceneStopsAtRotatelimitangle()
    {
        var scene = Add<Scr_RotateScene>(0, 0, 0);
        MoveCursor(5, 0, 5);
        Run(40, One);
        // Euler(15, 0, -15) tips forward down by 15° about x and right down by 15° about z, the
        // tilt reached within 40 held frames.
        Near(Quaternion.Euler(15, 0, -15) * Vector3.forward, scene.transform.forward);
        Near(Quaternion.Euler(15, 0, -15) * Vector3.right, scene.transform.right);
        Run(20);
        Near(Vector3.forward, scene.transform.forward);
    }

    /// <summary>
    /// The target's near face is at z 9.5 (10 minus half its depth of 1), and its box spans x and y
    /// -2 to 2.
    /// </summary>
    Scr_Shooting Gun()
    {
        var gun = Add<Scr_Shooting>(0, 0, 0);
        gun.beam = gun.gameObject.AddComponent<LineRenderer>();
        gun.bullet = Engine.Prefab(new GameObject("Bullet"));
        Place("Target", 0, 0, 10).AddComponent<Collider>().size = new Vector3(4, 4, 1);
        MoveCursor(1, 0.5f, 0);
        return gun;
    }

    [Fact]
    public void Scr_ShootingStandsAtTheCursorFiresWhileOneIsHeldAndBeamsToTheHit()
    {
        var gun = Gun();
        Run(1);
        Near(cursor.transform.position, gun.transform.position);
        Near(new Vector3(1, 0.5f, 9.5f), gun.beam.GetPosition(1));
        Run(3, One);
        // One bullet each frame while One is held.
        Assert.Equal(3, Engine.scene.Count(g => g.name == "Bullet(Clone)"));
    }

    [Fact]
    public void Scr_ShootingKeepsTheLastHitWhenTheRayMisses()
    {
        var gun = Gun();
        Run(1);
        // x 5 lies outside the target's -2 to 2, so the ray misses; the beam's start follows the
        // gun, but its end keeps the last hit.
        MoveCursor(5, 0, 0);
        Run(1);
        Near(new Vector3(5, 0, 0), gun.beam.GetPosition(0));
        Near(new Vector3(1, 0.5f, 9.5f), gun.beam.GetPosition(1));
    }

    [Fact]
    public void Scr_ToggleTextHidesAndShowsTheText()
    {
        var toggle = Add<Scr_ToggleText>(0, 0, 0);
        toggle.text = toggle.gameObject.AddComponent<Renderer>();
        // Holding 2 over two frames leaves the text hidden, since the Input stub sees a new press
        // only in the first of them.
        Run(1, "2");
        Assert.False(toggle.text.enabled);
        Run(1, "2");
        Assert.False(toggle.text.enabled);
        Run(1, "joystick button 1");
        Assert.True(toggle.text.enabled);
    }
}
