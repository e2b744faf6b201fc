// The host's part, as the engine and the editor's scenes would play it: builds level 0 (the
// loading screen) and level 1 (the game), reads typed input commands, runs frames and prints what
// the screen shows.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
    public static void Main() {
        // Level 0 runs first. The loop stops at the end of input, or once a frame sets
        // Application.quit, which is checked before each read.
        Start(0);
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null) {
            try {
                Do(line);
            }
            catch (Exception e) { // as the engine does, an error is printed and the game goes on
                Console.WriteLine(e.Message);
            }
        }
    }

    public static void Start(int level) {
        // float.Parse in Do and the printed vectors then use a dot as the decimal point. Under a
        // decimal-comma locale, input such as 0.1 would be misread.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Builders are indexed by level: 0 is LoadingScreen and 1 is Game.
        Application.Start(level, LoadingScreen, Game);
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
        GameObject made = new GameObject(name);
        // Parent is set first, so x, y and z are offsets in the parent's space. With no parent,
        // local and world position are the same.
        made.transform.parent = parent ? parent.transform : null;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static Texture Blank(string name, int width, int height) => new Texture { name = name, width = width, height = height };

    static void LoadingScreen() {
        loaderMovie_v2 loader = Make("Loader").AddComponent<loaderMovie_v2>();
        loader.loaderScreen = Blank("loaderScreen", 800, 520);
        loader.pBar = Blank("progressBar", 378, 30);
        loader.pBarBG = Blank("progressFrame", 380, 32);
        loader.emptyStyle = new GUIStyle();
    }

    static void Game() {
        GameObject plane = Make("Plane");
        // A flat box 100 wide on x and z, with no height, centred at the origin. A ray from above
        // meets its top at y = 0 if it comes down within 50 of the origin on x and on z.
        plane.AddComponent<Collider>().size = new Vector3(100, 0, 100);
        plane.AddComponent<Renderer>();

        // The cannon: a base that turns (yaw) and a barrel along its x axis that tilts (pitch).
        GameObject cannon = Make("Cannon"), cannonBase = Make("Base", cannon), barrel = Make("Barrel", cannonBase, 0, 1, 0);
        // A quarter turn about y. By the quaternion product, the barrel's x axis (1, 0, 0) ends up
        // along world (0, 0, -1).
        cannonBase.transform.rotation = Quaternion.Euler(0, 90, 0);
        // The box is 3 long along the barrel's own x and centred at (0, 1, 0), the point the
        // camera looks at, so the ray through the screen centre meets it.
        barrel.AddComponent<Collider>().size = new Vector3(3, 0.5f, 0.5f);
        barrel.AddComponent<Renderer>();
        Manual_Rotation aim = barrel.AddComponent<Manual_Rotation>();
        aim.horizRotationObject = cannonBase;
        aim.vertRotationObject = barrel;
        aim.vertLimit = 30;
        // The cannon itself holds the keyboard script's sound and emitter, while each touch script
        // below gets a holder of its own.
        KeyboardInput keyboard = Controls<KeyboardInput>(cannon);
        keyboard.cannon = cannon;
        keyboard.particle = cannon.GetComponent<ParticleEmitter>();
        keyboard.shakeDirection = new Vector3(1, 0, 0);
        TouchInput1 touch = Controls<TouchInput1>(Make("TouchInput1"));
        touch.cannon = cannon;
        touch.particle = touch.gameObject.GetComponent<ParticleEmitter>();
        touch.horizRotationObject = cannonBase;
        touch.vertRotationObject = barrel;
        touch.vertLimit = 30;
        TouchInput_GameDemo demo = Controls<TouchInput_GameDemo>(Make("TouchInput_GameDemo"));
        demo.cannon = cannon;
        demo.particle = demo.gameObject.GetComponent<ParticleEmitter>();
        demo.horizRotationObject = cannonBase;
        demo.vertRotationObject = barrel;
        demo.vertLimit = 30;

        // The camera rig: the pivot turns, the proxy marks where the main camera goes.
        GameObject pivot = Make("Pivot", null, 0, 1, 0);
        // Pitched 20 degrees down with the camera 15 back, the camera stands at (0, 1 + 15 sin
        // 20°, -15 cos 20°) = (0, 6.13, -14.10).
        pivot.transform.rotation = Quaternion.Euler(20, 0, 0);
        GameObject proxy = Make("CameraProxy", pivot, 0, 0, -15);
        Make("Main Camera", pivot, 0, 0, -15).AddComponent<Camera>();
        RotateOnMouse orbit = pivot.AddComponent<RotateOnMouse>();
        orbit.target = cannon.transform;
        orbit.camProxy = proxy;

        // The radar keeps the default 1 by 1 by 1 box, centred 4 to the right of the origin at
        // barrel height.
        GameObject radar = Make("Radar", null, 4, 1, 0);
        radar.AddComponent<Collider>();
        radar.AddComponent<Renderer>();
        radar.AddComponent<ChangeCursor2Radar>().linkImage = Picture("RadarCursor", 23, 33);

        User_Interface menu = Make("Menu").AddComponent<User_Interface>();
        menu.slidingTextures = new[] { Picture("Panel0", 800, 380), Picture("Panel1", 800, 380), Picture("Panel2", 800, 380) };
        menu.buttonNames = new[] { "Cannon", "Radar", "Camera", "Close" };
        menu.newStyle = new GUIStyle();

        Make("Follower").AddComponent<followObject>().target = cannonBase;
        Make("Stats").AddComponent<FPS_counter>();
    }

    /// <summary>A script that fires the cannon, beside its own sound and particle emitter.</summary>
    static T Controls<T>(GameObject holder) where T : Component, new() {
        holder.AddComponent<AudioSource>();
        holder.AddComponent<ParticleEmitter>();
        return holder.AddComponent<T>();
    }

    static GUITexture Picture(string name, int width, int height) {
        GUITexture picture = Make(name).AddComponent<GUITexture>();
        picture.texture = Blank(name, width, height);
        return picture;
    }

    /// <summary>One typed command: mouse X Y, down KEY, up KEY, scroll D, touch X Y PHASE [FINGER],
    /// frame [N] [DT], show NAME, gui.</summary>
    public static void Do(string line) {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing word gives the default. frame alone runs 1 frame of 1/60 s, and frame 20 0.1
        // runs 20 frames of 0.1 s.
        float Number(int i, float otherwise) => word.Length > i ? float.Parse(word[i]) : otherwise;
        // An empty line falls to the default, which prints the command list.
        switch (word.Length > 0 ? word[0] : "") {
            case "mouse": Input.mousePosition = new Vector3(Number(1, 0), Number(2, 0), 0); break;
            // An unknown key makes Enum.Parse throw, and a missing key gives an index error. Main
            // prints either one and goes on.
            case "down": Input.Press(Enum.Parse<KeyCode>(word[1])); break;
            case "up": Input.Release(Enum.Parse<KeyCode>(word[1])); break;
            case "scroll": Input.Scroll(Number(1, 0)); break;
            case "touch": Input.AddTouch(Number(1, 0), Number(2, 0), Enum.Parse<TouchPhase>(word[3]), (int)Number(4, 0)); break;
            case "frame":
                // The loop also stops once a frame quits, so the frames after Escape are not run.
                for (int n = (int)Number(1, 1); n > 0 && !Application.quit; n--) Application.Frame(Number(2, 1 / 60f));
                break;
            case "show":
                // The rest of the words are joined again, so a name with spaces, such as Main
                // Camera, can be shown.
                GameObject shown = GameObject.Find(string.Join(" ", word[1..]));
                Console.WriteLine(shown ? $"{shown.name}: position {shown.transform.position}, rotation {shown.transform.rotation.eulerAngles}" : "no such object");
                break;
            case "gui":
                GUI.drawn.ForEach(Console.WriteLine);
                Console.WriteLine(Screen.showCursor ? "cursor shown" : "cursor hidden");
                break;
            default: Console.WriteLine("commands: mouse X Y, down KEY, up KEY, scroll D, touch X Y PHASE [FINGER], frame [N] [DT], show NAME, gui"); break;
        }
    }
}
