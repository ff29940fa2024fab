// The start: a console host that plays the engine's part on the stand-in of stubs/. It builds each
// scene in code, runs frames, reads one command a line and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Maps each scene name to the method that builds it in code. Step checks a requested name
    /// against these keys and reports a missing one instead of loading it. Load itself indexes the
    /// table directly, so a name that is not here throws KeyNotFoundException.
    /// </summary>
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> {
        { "mymenu", Menu }, { "setup", Setup }, { "game", Game }, { "selectlv", SelectLevel }, { "title", Title } };
    /// <summary>
    /// Every object the current scene builder made, including prefabs that are no longer in
    /// Engine.Objects. Load walks it to fill empty art fields and clears it before each build.
    /// </summary>
    static readonly List<GameObject> built = new List<GameObject>();
    /// <summary>
    /// Collects the text of one command; Do returns it and empties it for the next command.
    /// </summary>
    static readonly StringBuilder output = new StringBuilder();
    /// <summary>
    /// The UI lines printed by the last Report. Each Report prints only lines that are new or
    /// changed since then. Load empties it so a fresh scene prints all of its UI.
    /// </summary>
    static HashSet<string> shownUi = new HashSet<string>();

    public static void Main()
    {
        Console.WriteLine("screen " + Screen.width + "x" + Screen.height);
        Console.Write(Do("load mymenu"));
        string line;
        // The loop ends on Application.Quit or at end of input, where ReadLine returns null.
        while (!Application.quit && (line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0) Console.Write(Do(line));
    }

    /// <summary>
    /// Runs one command, then the frames it takes, and returns what the screen shows.
    /// </summary>
    public static string Do(string line)
    {
        // Empty entries are dropped, so repeated spaces don't shift the words. A blank line leaves
        // w empty, and w[0] then throws IndexOutOfRangeException, which gets the usage reply.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every command but wait runs exactly one frame.
        int frames = 1;
        try
        {
            switch (w[0])
            {
                // This only records the request. The scene changes in Step, after one more frame
                // of the old scene.
                case "load": Application.LoadLevel(w[1]); break;
                // The click waits for the next OnGUI pass. The first GUI.Button whose rect holds
                // the point takes it, and Frame drops it at the end of the frame if no button did.
                case "click": GUI.click = new Vector2(Number(w[1]), Number(w[2])); break;
                case "press": Press(w[1]); break;
                // Enum.Parse throws ArgumentException for a name KeyCode lacks, and that gets the
                // usage reply. The key counts as pressed only for the next frame.
                case "key": Input.pressed.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
                // The axis keeps its value over later frames until another axis command changes
                // it.
                case "axis": Input.axes[w[1]] = Number(w[2]); break;
                // Seconds become physics frames: "wait 2" gives 2 / 0.02 = 100 frames, and "wait
                // 4.9" gives 245. "wait 0" runs no frame but still reports.
                case "wait": frames = (int)Math.Round(Number(w[1]) / Time.fixedDeltaTime); break;
                // Substring keeps names with spaces, such as "DeathStar Flighter(Clone)". A bare
                // "kill" throws ArgumentOutOfRangeException, an ArgumentException, so it gets the
                // usage reply.
                case "kill": Kill(line.Substring(5).Trim()); break;
                // Without a live GameManager the cast yields null and the command does nothing.
                case "gameover": ((GameManager)Object.FindObjectOfType(typeof(GameManager)))?.GameOver(); break;
                // Thrown so that an unknown command shares the usage reply with bad numbers and
                // missing words.
                default: throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // The usage text is returned before any frame runs, and output is left as it was.
            return "commands: load SCENE, click X Y, press HANDLER, key NAME, axis NAME VALUE, wait SECONDS, kill NAME, gameover\n";
        }
        // Frames stop as soon as a script quits, so the rest of a long wait is skipped.
        for (int i = 0; i < frames && !Application.quit; i++) Step();
        // Only the last frame's GUI draws are printed. Logs, sounds and ad calls from all frames
        // since the last Report are printed together.
        Report();
        // Each reply ends with a blank line; a quit adds "quit" before it, so the reply ends in
        // "quit" and an empty line.
        if (Application.quit) output.AppendLine("quit");
        output.AppendLine();
        string text = output.ToString();
        output.Clear();
        return text;
    }

    /// <summary>
    /// The invariant culture makes "0.1" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // The kit's damage system: the named object dies, killed by the player's plane.
    static void Kill(string name)
    {
        // This takes the first object of that name that carries a FlightOnDead; the lambda uses
        // Object's bool conversion to skip objects without one. Inactive objects are searched too.
        FlightOnDead dying = Engine.Objects.Where(go => go.name == name).Select(go => go.GetComponent<FlightOnDead>()).FirstOrDefault(d => d);
        if (dying == null) { output.AppendLine("nothing named " + name + " can die"); return; }
        // With no active PlayerManager the kill is credited to null.
        Component player = (Component)Object.FindObjectOfType(typeof(PlayerManager));
        dying.OnDead(player ? player.gameObject : null);
    }

    // A uGUI button's onClick, wired to the scene's TouchEvent.
    static void Press(string handler)
    {
        MonoBehaviour touch = (MonoBehaviour)Object.FindObjectOfType(typeof(TouchEvent));
        // This fails when the scene has no active TouchEvent or the TouchEvent has no
        // parameterless method of that name.
        if (!touch || !Engine.Send(touch, handler)) output.AppendLine("no button here calls " + handler);
    }

    // A frame; a scene that a script asked for is loaded after it and shown by a frame of its own.
    static void Step()
    {
        Engine.Frame();
        // This loops because a newly loaded scene may ask for another scene during its own first
        // frame.
        while (Application.levelToLoad != null && !Application.quit)
        {
            string scene = Application.levelToLoad;
            // The request is cleared before loading, so any request the new scene makes shows up
            // on the next pass of the loop.
            Application.levelToLoad = null;
            // The current scene stays and this step ends. The remaining frames of a wait still
            // run.
            if (!scenes.ContainsKey(scene)) { output.AppendLine("scene " + scene + " was asked for; this project does not hold it"); return; }
            // The old scene's last frame is printed before the "== scene" header, so the test that
            // clicks Attack reads the menu's output as the text before that header.
            Report();
            Load(scene);
            // The new scene gets its own frame right away, which runs its Awake and Start.
            Engine.Frame();
        }
    }

    public static void Load(string scene)
    {
        // Destroys every live object and drops pending Invokes. Prefabs, already out of
        // Engine.Objects, are left to be replaced by the new build.
        Engine.Clear();
        built.Clear();
        scenes[scene]();
        // Missing art and sounds are blank placeholders named after their field.
        foreach (Component c in built.SelectMany(go => go.GetComponentsInChildren<Component>()))
            foreach (FieldInfo f in c.GetType().GetFields())
                if (f.GetValue(c) == null && (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip) || f.FieldType == typeof(GUISkin)))
                {
                    // Texture2D has no parameterless constructor, so it gets a 64x64 blank.
                    // Sprites, clips and skins are made through Activator. Only public fields that
                    // are still null are filled, so values the builder set are kept.
                    Object art = f.FieldType == typeof(Texture2D) ? new Texture2D(64, 64) : (Object)Activator.CreateInstance(f.FieldType);
                    // The field's name becomes the output's name, for example "sound sound_btn" or
                    // a texture draw reading "gui_hpbot".
                    art.name = f.Name;
                    f.SetValue(c, art);
                }
        shownUi.Clear();
        // The name changes only after the build, so builder code still sees the previous scene's
        // name.
        Application.loadedLevelName = scene;
        output.AppendLine("== scene " + scene);
    }

    static void Report()
    {
        // GUI draws are not deduplicated; every Report prints all of the last frame's draws.
        GUI.drawn.ForEach(d => output.AppendLine(d.ToString()));
        HashSet<string> ui = new HashSet<string>();
        // Only active objects count, so a hidden panel's texts drop out and print again when it
        // returns.
        foreach (GameObject go in Engine.Objects.Where(go => go.activeSelf))
        {
            foreach (Text t in go.GetComponentsInChildren<Text>()) ui.Add("text " + go.name + " \"" + t.text + "\"");
            foreach (Image i in go.GetComponentsInChildren<Image>()) ui.Add("image " + go.name + " " + (i.sprite ? i.sprite.name : "none"));
            foreach (Slider s in go.GetComponentsInChildren<Slider>()) ui.Add("slider " + go.name + " " + s.value);
        }
        foreach (string u in ui.Where(u => !shownUi.Contains(u))) output.AppendLine(u);
        // The new set replaces the old one, so a value that vanishes and comes back is printed
        // again.
        shownUi = ui;
        Debug.lines.ForEach(l => output.AppendLine("log " + l));
        AudioSource.played.ForEach(s => output.AppendLine("sound " + s));
        AndroidJavaClass.calls.ForEach(c => output.AppendLine("ad " + c));
        // These records are cleared after printing, so each log, sound and ad call appears in
        // exactly one reply.
        Debug.lines.Clear();
        AudioSource.played.Clear();
        AndroidJavaClass.calls.Clear();
    }

    static GameObject Make(string name, params Type[] components)
    {
        // The GameObject constructor already adds the object to Engine.Objects, so it is live as
        // soon as it exists.
        GameObject go = new GameObject(name);
        foreach (Type t in components) go.AddComponent(t);
        built.Add(go);
        return go;
    }

    // A prefab is only ever copied; it is not live in the scene.
    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = Make(name, components);
        // Removed from the live list, a prefab gets no engine messages and is invisible to
        // FindObjectOfType and kill. It stays in built, so its art is still filled before it is
        // copied.
        Engine.Objects.Remove(go);
        return go;
    }

    static void Menu()
    {
        MenuStart menu = Make("Menu", typeof(MenuStart), typeof(StartGame), typeof(AudioSource), typeof(TouchEvent)).GetComponent<MenuStart>();
        menu.GoldenText = Make("GoldenText", typeof(Text));
        menu.UpgradS = Make("UpgradS");
        menu.SettingS = Make("SettingS");
    }

    static void Setup()
    {
        GameObject go = Make("Setup", typeof(SetupStart), typeof(TouchEvent), typeof(AudioSource));
        SetupStart setup = go.GetComponent<SetupStart>();
        // Each public GameObject field declared on SetupStart gets an object named after it. A
        // name ending in "_But" gets an Image, "Slider" gets a Slider, any other name ending in
        // "G" gets a bare object, and the rest get a Text.
        foreach (FieldInfo f in typeof(SetupStart).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(GameObject)))
            f.SetValue(setup, f.Name.EndsWith("_But") ? Make(f.Name, typeof(Image)) : f.Name == "Slider" ? Make(f.Name, typeof(Slider))
                : f.Name.EndsWith("G") ? Make(f.Name) : Make(f.Name, typeof(Text)));
        // The buttons' handlers share the setup screen's objects and sprites.
        foreach (FieldInfo f in typeof(TouchEvent).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // A TouchEvent field is copied only when SetupStart has a field of the same name.
            // Fields that are still null here, such as unset sprites, are filled later by Load
            // with separate blanks of the same name.
            FieldInfo shared = typeof(SetupStart).GetField(f.Name);
            if (shared != null) f.SetValue(go.GetComponent<TouchEvent>(), shared.GetValue(setup));
        }
    }

    static void Game()
    {
        GameManager game = Make("GameManager", typeof(GameManager)).GetComponent<GameManager>();
        // The name is spelled "startDestroyer1", and kill commands must use that spelling.
        game.starDestroyer1 = Make("startDestroyer1", typeof(EnemyDead));
        game.sun = Make("sun");
        game.planet1 = Make("planet1");
        game.planet2 = Make("planet2");
        game.planet3 = Make("planet3");
        game.blackhole1 = Make("blackhole1");
        game.blackhole2 = Make("blackhole2");
        game.blackhole3 = Make("blackhole3");
        game.DeathStar = Make("DeathStar");
        game.starDestroyer2 = Prefab("startDestroyer2", typeof(EnemyDead));
        game.mship = Prefab("mship");
        game.Canon = Prefab("Canon", typeof(EnemyDead));
        // Instantiate copies field values, so every Canon copy carries these two settings.
        game.Canon.GetComponent<EnemyDead>().reborn = true;
        game.Canon.GetComponent<EnemyDead>().Canon = game.Canon;
        game.DeathPlane = Prefab("DeathStar Flighter", typeof(EnemyDead));

        GameUI ui = Make("GameUI", typeof(GameUI)).GetComponent<GameUI>();
        ui.S_Cam_But = Make("S_Cam_But");
        ui.S_Wep_But = Make("S_Wep_But");
        ui.SpeedUp_But = Make("SpeedUp_But");
        ui.SpeedDn_But = Make("SpeedDn_But");
        ui.Fire_But = Make("Fire_But");

        GameObject plane = Make("Player", typeof(Plane_Player), typeof(PlayerController), typeof(WeaponController),
            typeof(DamageManager), typeof(FlightSystem), typeof(Rigidbody), typeof(FlightScript));
        // A single default weapon; its 30 rounds are what the HUD test expects to see drawn.
        plane.GetComponent<WeaponController>().WeaponLists = new[] { new Weapon() };
        Make("Joystick", typeof(EasyJoystick));
        Make("Main Camera", typeof(Camera), typeof(CameraZoom));
        // Eight ordinary targets, named fighter1 to fighter8, that the kill command can reach.
        for (int i = 1; i <= 8; i++) Make("fighter" + i, typeof(EnemyDead));
    }

    static void SelectLevel()
    {
        SelectLV select = Make("SelectLV", typeof(SelectLV), typeof(AudioSource)).GetComponent<SelectLV>();
        // The skin is set here, so Load does not replace it with a blank. It holds a "btn_gateo"
        // style, so a lookup of that name finds it without logging a missing style.
        select.skin = new GUISkin { name = "skin", customStyles = new[] { new GUIStyle { name = "btn_gateo" } } };
    }

    static void Title()
    {
        Make("Mainmeu", typeof(Mainmeu));
    }
}
