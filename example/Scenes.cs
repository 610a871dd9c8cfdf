// The game's scenes, built in code as its scene files would build them.
using System;
using System.Reflection;
using ProBuilder2.Examples;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each method builds one scene's objects into the engine's world; Program registers them by name,
/// and Engine.LoadNext calls one after removing the root objects not kept by DontDestroyOnLoad.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Sets a serialized field by name, as the scene file would.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // A private field declared in a base class is not found; a name that matches no field
        // gives null, so SetValue throws a NullReferenceException, and a value of the wrong type
        // makes it throw an ArgumentException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static void Menu()
    {
        Add<MusicManager>(Make("Music", Vector3.zero), ("m_MusicClips", new[] { new AudioClip("Tune1", 2), new AudioClip("Tune2", 3), new AudioClip("Tune3", 4) }));
        MenuScript menu = Add<MenuScript>(Make("Menu", Vector3.zero));
        menu.gameObject.AddComponent<EscapeToQuit>();
        // Both buttons lie inside the 960 x 560 screen that Program.Click checks, so typed clicks
        // reach them.
        menu.PlayButton = MakeButton("PlayButton", V(480, 320, 0), null, menu.PlayGame);
        menu.QuitButton = MakeButton("QuitButton", V(480, 240, 0), null, menu.ConfirmExit);
        // At a height of 1000 the panel sits above the screen, so its buttons, at world (400, 960,
        // 0) and (560, 960, 0), ignore typed clicks unless the panel is moved onto the screen.
        menu.ConfirmQuitPanel = Make("ConfirmQuitPanel", V(480, 1000, 0));
        MakeButton("YesButton", V(-80, -40, 0), menu.ConfirmQuitPanel.transform, menu.ExitGame);
        MakeButton("NoButton", V(80, -40, 0), menu.ConfirmQuitPanel.transform, menu.CancelConfirmExit);
    }

    public static void HueCube()
    {
        Make("HueCube", Vector3.zero).AddComponent<HueCube>();
    }

    // TrackA runs ahead along z; TrackB loops from its end back to its start; TrackC runs from
    // its end to the end platform.
    public static void MainGame()
    {
        Transform tracks = Make("Tracks", Vector3.zero).transform;
        // Each track gets one direction per node: two here, six for TrackB and three for TrackC.
        TrackMovement trackA = MakeTrack("TrackA", tracks, new[] { V(0, 0, 0), V(0, 0, 40) }, new[] { V(0, 0, 1), V(0, 0, 1) });
        TrackMovement trackB = MakeTrack("TrackB", tracks,
            new[] { V(0, 0, 40), V(0, 0, 50), V(-20, 0, 50), V(-20, 0, -10), V(0, 0, -10), V(0, 0, 0) },
            new[] { V(0, 0, 1), V(-1, 0, 0), V(0, 0, -1), V(1, 0, 0), V(0, 0, 1), V(0, 0, 1) });
        TrackMovement trackC = MakeTrack("TrackC", tracks, new[] { V(0, 0, 40), V(10, 0, 50), V(30, 0, 50) }, new[] { V(0, 0, 1), V(1, 0, 1), V(1, 0, 0) });
        // TrackA sits at the origin under Tracks, so this sensor centres on the locomotive's
        // start, and the two overlap from the first frame's physics step.
        MakeTrigger("TrackSensor", V(0, 0, 0), V(4, 4, 4), trackA.transform).AddComponent<TrackSensor>();
        // The locomotive's 2-unit box meets this 4-unit trigger while its centre is within 3 of z
        // 36, between z 33 and 39, just before the tracks part at z 40.
        SwitchSensor switchSensor = MakeTrigger("Switch", V(0, 0, 36), V(4, 4, 4), null).AddComponent<SwitchSensor>();
        switchSensor.m_StraightTrack = trackB;
        switchSensor.m_SwitchTrack = trackC;
        switchSensor.m_Key = KeyCode.LeftShift;
        // Tall enough that the kicked train stays in it until it falls below.
        MakeTrigger("EndPlatform", V(28, 0, 50), V(4, 14, 4), null).AddComponent<EndGame>();

        GameObject score = Make("Score", V(0, 10, 0));
        score.AddComponent<TextMesh>().text = "SCORE: 0";
        // scoreText receives the Score GameObject itself, not its TextMesh; both sounds are
        // AudioSources on that same object.
        scoreManagerScript scoreManager = Add<scoreManagerScript>(score, ("scoreText", score), ("puAudio", Sound(score, "PointUp")), ("pdAudio", Sound(score, "PointDown")));

        GameObject locomotive = MakeBox("Locomotive", V(0, 0, 0), Make("Train", Vector3.zero).transform, "Locomotive");
        Add<TrainLogic>(locomotive, ("m_Track", trackA));
        // The engine's gravity step skips kinematic bodies, so the locomotive does not fall.
        locomotive.AddComponent<Rigidbody>().isKinematic = true;
        Add<soundScript>(locomotive, ("hornSound", Sound(locomotive, "Horn")), ("wistleSound", Sound(locomotive, "Whistle")));
        locomotive.AddComponent<Animator>();
        locomotive.AddComponent<tiltTrainScript>();
        // Four units behind the locomotive, the carriage stays clear of it, since 2-unit boxes
        // touch only when their centres are under 2 apart on every axis.
        GameObject carriage = MakeBox("Carriage", V(0, 0, -4), locomotive.transform, "carriage");
        Make("Counter", V(0, 2, 0), carriage.transform).AddComponent<TextMesh>();
        // Inactive, the ragdoll is passed over by GameObject.Find, the frame's messages and the
        // physics step until something activates it.
        GameObject ragdoll = Make("Ragdoll", Vector3.zero);
        ragdoll.SetActive(false);
        Add<passengersCountScript>(carriage, ("m_ScoreManagerScript", scoreManager), ("throwRagdoll", ragdoll),
            ("throwWaypoints", new[] { Make("Waypoint1", V(-25, 0, 10)), Make("Waypoint2", V(-25, 0, 30)) }));
        // Camera and CameraHome hang from the locomotive at the same local offset, so the home
        // point travels with the train.
        Add<camOrbitScript>(Make("Main Camera", V(0, 4, -10), locomotive.transform), ("target", locomotive), ("resetTarget", Make("CameraHome", V(0, 4, -10), locomotive.transform)),
            ("speed", 5f), ("rotateResetSpeed", 0.1f), ("positionResetSpeed", 0.5f), ("noMovementTimer", 1f));
        Make("EscapeToQuit", Vector3.zero).AddComponent<EscapeToQuit>();

        // Along z the locomotive touches this trigger while its centre lies between 21 and 33
        // (half lengths 5 plus 1).
        passengerEnterScript station = Add<passengerEnterScript>(MakeTrigger("Station", V(0, 0, 27), V(4, 4, 10), null), ("enteringSpeed", 0.1f));
        Transform passengers = Make("Passengers", V(5, 0, 27)).transform;
        Set(station, "m_PassengerContainer", passengers);
        // Passengers sit at world z from 24.2 for the first to 30.2 for the sixth, at x 5, which
        // is beyond the station's x reach of 3.
        for (int i = 1; i <= 6; i++)
            MakeBox("Passenger" + i, V(0, 0, i * 1.2f - 4), passengers, "passenger").AddComponent<prefabCharacterEnterScript>()._PES = station;

        // The trigger spans z 0 to 40 at x -20, along TrackB's leg from z 50 to z -10.
        GameObject bump = MakeTrigger("Bump", V(-20, 0, 20), V(4, 4, 40), null);
        Add<beginThrowingScript>(bump, ("vsAudio", Sound(bump, "Scream")), ("vlAudio", Sound(bump, "ScreamLoop")), ("veAudio", Sound(bump, "Gasp")));
    }

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = position;
        return g;
    }

    /// <summary>
    /// Fields are set right after AddComponent, and the engine runs Awake and Start only in the
    /// next frame's step, so both see these values.
    /// </summary>
    static T Add<T>(GameObject g, params (string field, object value)[] fields) where T : Component
    {
        T component = g.AddComponent<T>();
        foreach (var (field, value) in fields)
            Set(component, field, value);
        return component;
    }

    static GameObject MakeBox(string name, Vector3 position, Transform parent, string tag)
    {
        GameObject g = Make(name, position, parent);
        g.tag = tag;
        g.AddComponent<Collider>().size = V(2, 2, 2);
        return g;
    }

    static GameObject MakeTrigger(string name, Vector3 position, Vector3 size, Transform parent)
    {
        GameObject g = Make(name, position, parent);
        Collider box = g.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = true;
        return g;
    }

    static TrackMovement MakeTrack(string name, Transform parent, Vector3[] nodes, Vector3[] directions)
    {
        return Add<TrackMovement>(Make(name, Vector3.zero, parent), ("m_Nodes", nodes), ("m_Directions", directions));
    }

    static AudioSource Sound(GameObject g, string clip)
    {
        return Add<AudioSource>(g, ("clip", new AudioClip(clip, 1)));
    }

    /// <summary>
    /// A click reaches the listener only through Program.Click, which checks the object's world
    /// position against the screen.
    /// </summary>
    static GameObject MakeButton(string name, Vector3 position, Transform parent, Action onClick)
    {
        GameObject g = Make(name, position, parent);
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }
}
