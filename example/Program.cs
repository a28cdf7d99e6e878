// The start. It does Unity's part and no more: builds the objects that the mode selection screen
// (scene 2) and a one-way round (scene 3) hold, runs frames, gives the input a player would and
// sends the trigger messages Unity's physics would, and prints what happens.
using System;
using System.Linq;
using UnityEngine;

// Scenes must be registered before Host.Load, which looks the builder up by number and only logs
// an error for a number it does not know.
Scenes.Register();
Host.Load(2);
// The first frame runs Awake and Start of the new LevelSelection. LevelOpen reads 0 on a fresh
// process because PlayerPrefs.GetInt gives 0 for a key never set.
Host.Frame();
Console.WriteLine("[scene 2] mode selection, LevelOpen " + PlayerPrefs.GetInt("LevelOpen") + "; clicking one way");
// The click's frame ends by loading any level requested during it, so the lookups below only find
// the truck and log if that frame switched to scene 3.
Scenes.Click(GameObject.Find("oneway"));
var truck = GameObject.FindWithTag("Player");
var log = GameObject.FindWithTag("wood");
// These references are kept for the rest of the run, and Say reads the clock and dialogs through
// them.
var dialogs = Camera.main.GetComponent<GameDialogs>();
// At 0.02 seconds a frame, one second is 50 frames.
Scenes.Run(1);
Say("round started");
// The truck is moved into place first, and the message stands in for the one Unity's physics would
// send once it overlapped the Parking box at (8, 0, 1).
truck.transform.position = new Vector3(6, 0, 0.5f);
truck.SendMessage("OnTriggerEnter", GameObject.Find("Parking").GetComponent<Collider>());
Say("truck in the crane bay");
Scenes.Run(9);
Say("log loaded");
truck.transform.position = new Vector3(6, 0, 39.5f);
// parking2 is built inactive and GameObject.Find skips inactive objects, so this only works if the
// round has activated it by now; otherwise Find gives null and GetComponent throws.
truck.SendMessage("OnTriggerEnter", GameObject.Find("parking2").GetComponent<Collider>());
Say("truck in the final bay");
Scenes.Run(10);
Say("round over");
Console.WriteLine("LevelOpen " + PlayerPrefs.GetInt("LevelOpen") + ", Cash " + PlayerPrefs.GetInt("Cash"));

void Say(string what)
{
    // Only each dialog's own active flag is checked, not its parents'; DefaultIfEmpty prints
    // "none" when no dialog is open.
    var open = new[] { dialogs.success, dialogs.failed, dialogs.timesup, dialogs.gameover, dialogs.paused }
        .Where(d => d.activeSelf).Select(d => d.name).DefaultIfEmpty("none");
    // A log with no parent is reported as lying at "the crane".
    Console.WriteLine($"[scene {Application.loadedLevel}] {what} | clock {dialogs.GetComponent<TimeController>().timeTM.text}" +
        $" | log on {log.transform.parent?.name ?? "the crane"} | dialog {string.Join(" ", open)}");
}

/// <summary>The objects a scene would hold, and the player's input.</summary>
public static class Scenes
{
    public static void Register()
    {
        Host.scenes[2] = Selection;
        Host.scenes[3] = Round;
    }

    // Runs frames for this many seconds.
    public static void Run(float seconds)
    {
        // 9 seconds / 0.02 gives 450 frames; rounding keeps float error from dropping a frame.
        // Time.time advances by step times Time.timeScale, so with timeScale 0 the frames run but
        // no game time passes.
        for (int frames = (int)MathF.Round(seconds / Host.step); frames > 0; frames--) Host.Frame();
    }

    // Presses mouse button 0 over the object for one frame. The camera shows one world unit a
    // pixel, so the object at (x, y) is under the mouse at (x, y).
    public static void Click(GameObject target)
    {
        // Held for exactly one frame, so GetMouseButtonDown is true in that frame only, and the
        // next frame would report the button going up.
        Input.mousePosition = target.transform.position;
        Input.mouseHeld = true;
        Host.Frame();
        Input.mouseHeld = false;
    }

    public static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        // Every object joins the scene list in creation order, which is the order Find,
        // FindWithTag and the Update calls walk.
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    static GameObject Button(string name, float x, float y)
    {
        var button = Make(name, x, y);
        // 60 by 40 world units, which is 60 by 40 pixels under MainCamera.
        button.AddComponent<BoxCollider>().size = new Vector3(60, 40, 1);
        return button;
    }

    public static Camera MainCamera()
    {
        // Centred on the 800x480 screen; an orthographic size of 240 is half the view height, so
        // 480 units fill 480 pixels.
        var camera = Make("Main Camera", 400, 240, -10, "MainCamera").AddComponent<Camera>();
        camera.orthographicSize = 240;
        return camera;
    }

    static void Selection()
    {
        MainCamera();
        var selection = Make("selection").AddComponent<LevelSelection>();
        selection.gameObject.AddComponent<AudioSource>();
        selection.backBtn = Button("back", 60, 420);
        selection.oneway = Button("oneway", 200, 240);
        selection.twoway = Button("twoway", 330, 240);
        selection.timetrial = Button("timetrial", 460, 240);
        selection.free = Button("free", 590, 240);
        selection.loading = Make("loading", active: false);
        selection.levels = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Level buttons sit 70 units apart along y = 80, from x = 80 for level1 to x = 710 for
            // level10, and start with their colliders disabled.
            var level = selection.levels[i] = Button("level" + (i + 1), 80 + 70 * i, 80);
            level.GetComponent<BoxCollider>().enabled = false;
            level.AddComponent<SpriteRenderer>();
        }
    }

    // A road section with the marker at its end and the one at its start.
    static GameObject Road()
    {
        var road = Make("road", 6, -1, 0, "Respawn");
        // Positions are set before parenting, and since the parent setter keeps world position,
        // endPoint2 lies 100 units along z from the road's start.
        Make("endPoint2", 6, -1, 100).AddComponent<BoxCollider>().transform.parent = road.transform;
        Make("start", 6, -1, 0).AddComponent<BoxCollider>().transform.parent = road.transform;
        return road;
    }

    public static void Round()
    {
        var camera = MainCamera();
        var dialogs = camera.gameObject.AddComponent<GameDialogs>();
        var clock = camera.gameObject.AddComponent<TimeController>();
        camera.gameObject.AddComponent<VehicleCamera>();
        dialogs.success = Make("success", active: false);
        dialogs.failed = Make("failed", active: false);
        dialogs.timesup = Make("timesup", active: false);
        dialogs.gameover = Make("gameover", active: false);
        dialogs.paused = Make("paused", active: false);
        dialogs.allBG = Make("allBG", active: false);
        dialogs.loading = Make("loading", active: false);
        dialogs.gearpad = Make("gearpad");
        dialogs.breakpad = Make("breakpad");
        dialogs.racepad = Make("racepad");
        // One object is shared by both scripts, so a change made through either is seen by the
        // other.
        dialogs.Speedbg = clock.Speedbg = Make("speed");
        dialogs.distancebg = clock.distancebg = Make("distance");
        var pause = Button("pause", 760, 440);
        pause.tag = "pause";
        pause.AddComponent<SpriteRenderer>();
        // The pause button stays active in the hierarchy only while excavatorcontrollers is
        // active.
        pause.transform.parent = Make("excavatorcontrollers").transform;
        dialogs.pausebtn = clock.buttonPaused = pause;
        clock.arrowleft = Button("arrowleft", 60, 60);
        clock.arrowright = Button("arrowright", 740, 60);
        clock.timeTM = Make("clock").AddComponent<TextMesh>();
        clock.cam = camera;

        // Tagged Player so the top-level code can find it with FindWithTag.
        var truck = Make("truck", 6, 0, -5, "Player");
        var drive = truck.AddComponent<Detection2>();
        truck.AddComponent<VehicleControl>();
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<AudioSource>();
        Make("backpart", 6, 1, -6, "backpart").transform.parent = truck.transform;
        // The same truck object serves as the clock's truck and as both of Detection2's vehicle
        // fields.
        clock.truck = drive.liltruck = drive.front = truck;
        Make("log", 6, 4, 1, "wood").AddComponent<Rigidbody>().useGravity = false;
        drive.wood2 = Make("second log", 6, 4, 12, active: false);
        drive.wood2.AddComponent<Rigidbody>().useGravity = false;
        drive.woodsb = Make("log on the final bay", 6, 0, 42, active: false);
        drive.parkk = Make("Parking", 8, 0, 1).transform;
        drive.parkk.gameObject.AddComponent<BoxCollider>();
        drive.park = Make("crane bay", 6, 0, 1).transform;
        drive.parkTwo1 = Make("second crane bay", 6, 0, 12).transform;
        drive.parkk2 = Make("parking2", 6, 0, 40, active: false).transform;
        drive.parkk2.gameObject.AddComponent<BoxCollider>();
        drive.park2 = Make("final bay", 6, 0, 40).transform;
        drive.target = Make("arrow", 6, 2, -5).transform;
        drive.hand = Make("crane hand", 8, 4, 1);
        drive.hand.AddComponent<Animation>();
        drive.finalCrane = Make("final crane", 8, 4, 40);
        // Only the final crane has a "Take 001" clip; the hand's Animation has none, so looking up
        // any clip on it gives null.
        drive.finalCrane.AddComponent<Animation>().clips["Take 001"] = new AnimationState();
        drive._unrealisticParticle = Make("particle", active: false);
        drive.tmYourScore = Make("score").AddComponent<TextMesh>();
        drive.failSound = new AudioClip();
        // The first road is taken out of the scene to serve as a template, and the second stays in
        // the scene, so FindWithTag("Respawn") finds only the second.
        drive.prefab_envr = Host.Prefab(Road());
        Road();
        Make("gamecontrol");
    }
}
