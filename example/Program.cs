/*
 * Drives the game's scripts without the engine. BuildScene creates the shared scene once, then
 * Main takes each feature in turn: it sets the globals the scripts read (platform, display
 * metrics, screen, pointer, pressed label), runs frames through Application.RunFrame and prints
 * the result. Each RunFrame call lasts FrameTime. In it, timed destroys that are due happen first,
 * then every behaviour's Update, then every OnGUI. The static state persists from section to
 * section, so later sections see what earlier ones left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part: builds the scene that the game's scripts expect, runs frames and, as the
/// player, uses each script, printing what it showed.
/// </summary>
public static class Program
{
    public const float FrameTime = 1 / 60f;

    public static void Main()
    {
        Debug.isDebugBuild = true;
        // The scene must exist before any block. AddComponent sends Awake at once, so a script's
        // Awake finds only objects that already exist.
        BuildScene();

        // Block debris
        Debris green = BuildBlock();
        green.Go("GreenFigure");
        Console.WriteLine("Debris GreenFigure: " + Describe(green));
        Debris unknown = BuildBlock();
        unknown.Go("PurpleFigure");
        Console.WriteLine("Debris unknown tag: " + Describe(unknown));
        // Initialised only for definite assignment. The loop leaves the last of its three blocks
        // here, so five blocks now exist, counting green and unknown.
        Debris fifth = null;
        for (int i = 0; i < 3; i++)
        {
            fifth = BuildBlock();
            fifth.Go();
        }
        Console.WriteLine("Debris, fifth block while four remain: " + Describe(fifth));
        // At 60 frames a second this is about 180 frames. Any Destroy(obj, t) whose time falls
        // within them runs at the start of the frame that reaches it.
        RunFrames(3);
        Debris next = BuildBlock();
        next.Go("RedFigure");
        Console.WriteLine("Debris 3 s later, the blocks gone, the next one: " + Describe(next));

        // Debug console
        DebugConsole.Log("a normal line");
        DebugConsole.Log("a system line", DebugConsole.MessageTypes.System);
        DebugConsole.Log("a line in a colour of its own", new Color(0, 0.5f, 1, 1));
        DebugConsole.Log("a command line", DebugConsole.MessageTypes.Command, Color.white, false);
        DebugConsole.LogWarning("a warning");
        DebugConsole.LogError("an error");
        Debug.LogWarning("the engine's warning");
        // The exception reaches scripts only through the callback registered with
        // Application.RegisterLogCallback. The flag must be set before the log call.
        DebugConsole.Instance.PopupOnException = true;
        Debug.LogException(new InvalidOperationException("the engine's exception"));
        Console.WriteLine("Console opened by the exception: " + DebugConsole.IsOpen);
        DebugConsole.RegisterCommand("Greet", args => DebugConsole.Log("greetings from the example's command"));
        Press("sysinfo");
        Press("greet");
        // A frame with no press. GUI.drawn is cleared at the start of every frame, so the listing
        // below shows this frame's drawing only.
        Application.RunFrame(FrameTime);
        Console.WriteLine("Console window:");
        foreach (KeyValuePair<string, Color> drawn in GUI.drawn)
        {
            // Newlines are flattened so each drawn entry prints on one line.
            Console.WriteLine("  " + drawn.Key.Replace("\n", " | ") + "  " + drawn.Value);
        }
        Press("close");
        Console.WriteLine("Console open after close: " + DebugConsole.IsOpen);

        // Device checks
        Application.platform = RuntimePlatform.WindowsPlayer;
        Console.WriteLine("Device, a desktop player: IsDesktop {0}, IsPowerfulDevice {1}, IsTablet {2}, IsSmallScreen {3}, PlatformType {4}",
                          DeviceInfo.IsDesktop, DeviceInfo.IsPowerfulDevice, DeviceInfo.IsTablet, DeviceInfo.IsSmallScreen, DeviceInfo.PlatformType);
        // Android must be set first: AndroidJavaObject throws on any other platform. A 1280x800
        // display at 160 dpi is 8 by 5 inches; 480x800 at 240 dpi is 2 by 3.3 inches.
        Application.platform = RuntimePlatform.Android;
        SetDisplay(1280, 800, 160);
        Console.WriteLine("Device, Android 1280x800 at 160 dpi: IsAndroidTablet " + DeviceInfo.IsAndroidTablet());
        SetDisplay(480, 800, 240);
        Console.WriteLine("Device, Android 480x800 at 240 dpi: IsAndroidTablet " + DeviceInfo.IsAndroidTablet());
        // Restores the desktop player for the sections that follow.
        Application.platform = RuntimePlatform.WindowsPlayer;

        // Analytics
        Flurry.StartSession();
        Flurry.LogEventWithParameters("LevelCompleted", new Dictionary<string, string> {{"level", "1"}});
        Flurry.LogEvent("FreezeUsed");
        Flurry.EndSession();
        FlurryAgent agent = FlurryAgent.Instance;
        Console.WriteLine("Analytics: sessions [{0}], open {1}, events: {2}", string.Join(", ", agent.SessionKeys), agent.SessionOpen,
                          string.Join("; ", agent.Events.Select(e => e.Key + " {" + string.Join(", ", e.Value.Select(p => p.Key + "=" + p.Value)) + "}")));

        // Game-service identifiers
        Console.WriteLine("Game service: leaderboard {0}, achievement {1} \"{2}\"", GameCenter.HighestScore,
                          GameCenter.Blocks100Broke, GameCenter.AchievementsNames.Blocks100BrokeName);

        // Freeze button, from the HUD that the scene built at 1280x720
        Console.WriteLine("HUD freeze button position: " + HUD.FreezeButtonPosition);

        // HUD window camera drag
        Screen.height = 800;
        var window = (HUDWindow)UnityEngine.Object.FindObjectOfType(typeof(HUDWindow));
        window.BaseAwake();
        // The first frame only records y = 400, because nothing was held before. The second raises
        // a drag of (0, 40) with fading off, and then the button is released.
        Drag(400, 440);
        Console.WriteLine("Camera height during a 40-pixel drag up: " + Camera.mainCamera.transform.position.y);
        // After release the 40-pixel move shrinks by 0.9 each frame. 40 × 0.9^35 is about 1.00,
        // which is still raised, while the 36th step gives 0.90, which is not. So 35 faded drags
        // fire within these 60 frames.
        RunFrames(1);
        Console.WriteLine("Camera height after the fade: " + Camera.mainCamera.transform.position.y);

        // HUD window back to menu
        window.BaseStart();
        // StoreHUD draws its Back button only while Active. In the pressed frame, GUI.Button
        // returns true for every button labelled "Back".
        StoreHUD.Instance.Active = true;
        Press("Back");
        Console.WriteLine("Back: clicks played {0}, store HUD active {1}, level loaded {2}",
                          FindAudioSource().played.Count, StoreHUD.Instance.Active, Application.loadedLevelName);

        // Delimiter
        Console.WriteLine("Delimiter attached: " + new GameObject("Delimiter").AddComponent<Delimiter>().gameObject.name);
    }

    /// <summary>
    /// Builds, once, what the scene holds for the scripts: a camera at a height of 10, the
    /// CommonObject with three blank placeholder textures, Audio with its click and AudioSource,
    /// the store HUD, the HUD at the screen's size and the HUD window with its InputController.
    /// </summary>
    public static void BuildScene()
    {
        // CommonObject's Awake sets Instance during AddComponent, so a second call returns without
        // duplicating the scene.
        if (CommonObject.Instance != null)
        {
            return;
        }
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 10, -10);

        // The textures are assigned after Awake has run, but before any Debris is added.
        var common = new GameObject("Common").AddComponent<CommonObject>();
        common.BlueShattersTexture = new Texture {name = "BlueShatters"};
        common.RedShattersTexture = new Texture {name = "RedShatters"};
        common.GreenShattersTexture = new Texture {name = "GreenShatters"};

        var audio = new GameObject("Audio");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<Audio>().ClickClip = new AudioClip {name = "Click"};

        // The HUD is created while Screen is still at its 1280x720 default; the freeze button
        // position printed later comes from that.
        new GameObject("Store HUD").AddComponent<StoreHUD>();
        new GameObject("HUD").AddComponent<HUD>();
        var window = new GameObject("HUD Window");
        // Components are updated in the order they were added. InputController's Update therefore
        // raises its drags before HUDWindow's Update runs in the same frame.
        window.AddComponent<InputController>();
        window.AddComponent<HUDWindow>();
    }

    /// <summary>A block with eight child particle systems, each with its renderer's template material.</summary>
    public static Debris BuildBlock()
    {
        var block = new GameObject("Block");
        for (int i = 1; i <= 8; i++)
        {
            var shards = new GameObject("Shards" + i);
            shards.AddComponent<Renderer>().material = new Material {name = "Shards" + i};
            shards.AddComponent<ParticleSystem>();
            // Setting parent adds the child to the block's Children, so GetComponentsInChildren
            // finds Shards1 to Shards8 in order.
            shards.transform.parent = block.transform;
        }
        // Debris is added last, so its Awake already sees all eight children.
        return block.AddComponent<Debris>();
    }

    public static void RunFrames(float seconds)
    {
        // Accumulating floats can add one extra frame, giving seconds × 60 or one more.
        for (float time = 0; time < seconds; time += FrameTime)
        {
            Application.RunFrame(FrameTime);
        }
    }

    /// <summary>The player presses the button with this label in one frame.</summary>
    public static void Press(string label)
    {
        // RunFrame clears pressed at the end of the frame, so the press lasts exactly one frame.
        GUI.pressed = label;
        Application.RunFrame(FrameTime);
    }

    /// <summary>The player holds the pointer down at height fromY, moves it to toY and lets go.</summary>
    public static void Drag(float fromY, float toY)
    {
        Input.heldButtons[0] = true;
        Input.mousePosition = new Vector3(400, fromY, 0);
        Application.RunFrame(FrameTime);
        Input.mousePosition = new Vector3(400, toY, 0);
        Application.RunFrame(FrameTime);
        // The release is only seen by the next frame that runs.
        Input.heldButtons[0] = false;
    }

    /// <summary>
    /// Display.getMetrics copies these values into the metrics object the script passes in. Both
    /// dpi axes are given the same value.
    /// </summary>
    public static void SetDisplay(int widthPixels, int heightPixels, float dpi)
    {
        AndroidJavaObject.displayWidthPixels = widthPixels;
        AndroidJavaObject.displayHeightPixels = heightPixels;
        AndroidJavaObject.displayXdpi = dpi;
        AndroidJavaObject.displayYdpi = dpi;
    }

    public static AudioSource FindAudioSource()
    {
        return (AudioSource)UnityEngine.Object.FindObjectOfType(typeof(AudioSource));
    }

    public static ParticleSystem[] Systems(Debris block)
    {
        return block.GetComponentsInChildren<ParticleSystem>();
    }

    /// <summary>
    /// Prints material/texture/particle count for each system. The template materials carry no
    /// texture, so each system's material must have a mainTexture by the time this runs.
    /// </summary>
    private static string Describe(Debris block)
    {
        return string.Join(", ", Systems(block).Select(s => string.Format("{0}/{1} {2}",
            s.renderer.material.name, s.renderer.material.mainTexture.name, s.particleCount)));
    }
}
