/*
 * Runs the game as a console program. Main takes the system language from the first argument, and
 * Load builds every scene object in code, wires them into C_Menu, C_Sound and the six game
 * scripts, then runs their Awake and Start. After that, each typed line goes to Run, which turns a
 * command into values of the stub's Input and one or more PlayerLoop frames, so the game scripts
 * see clicks, drags and Escape as they would from the engine. The loop stops when input ends or
 * Application.Quit clears Application.isPlaying.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does the host's part. Builds the scene's objects in code, as Unity would load them
/// from the scene file, runs the player loop and reads typed commands.
/// </summary>
public static class Scene {
    public static void Main(string[] args) {
        SystemLanguage language = SystemLanguage.English;
        // A failed TryParse leaves language at its default value, English, the first member. Names
        // are case-sensitive, and a number such as 4 also parses, giving Russian.
        if (args.Length > 0 && !Enum.TryParse(args[0], out language)) {
            Console.WriteLine("unknown language " + args[0] + "; English is taken");
        }
        Load(language);
        Console.WriteLine("commands: click NAME, drag NAME X Y, key Escape, wait SECONDS");
        string line;
        // Application.isPlaying is tested before reading, so no line is read after a quit; a null
        // line means input has ended.
        while (Application.isPlaying && (line = Console.ReadLine()) != null) {
            Run(line);
        }
    }

    /// <summary>Runs one typed command; a mistyped one is reported and the game goes on.</summary>
    public static void Run(string line) {
        // Runs of spaces give no empty words, so "click  Play" still has two words.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Find sees only objects active in the hierarchy, so a button of a hidden scene counts as
        // missing.
        GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
        float x = 0, y = 0;
        // && binds tighter than ||, so this reads as (click with two words or drag with four) and
        // no target; other malformed lines fall through to the last branch.
        if ((w[0] == "click" && w.Length == 2 || w[0] == "drag" && w.Length == 4) && target == null) {
            Console.WriteLine("nothing named " + w[1] + " is shown");
        }
        else if (w[0] == "click" && w.Length == 2) {
            // A click is two frames: a press at the target's position, so the scene's raycast hits
            // it, then a release at the same spot.
            Mouse(target.transform.position, true, false);
            Mouse(target.transform.position, false, true);
        }
        else if (w[0] == "drag" && w.Length == 4 && Number(w[2], out x) && Number(w[3], out y)) {
            // A drag is three frames: a press on the target, one frame at X Y with no button
            // change so a held item follows the pointer, then a release there. For example, drag
            // Hat -6 2 releases at Slot1's position.
            Mouse(target.transform.position, true, false);
            Mouse(new Vector3(x, y, 0), false, false);
            Mouse(new Vector3(x, y, 0), false, true);
        }
        else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], out KeyCode key) && key != KeyCode.None) {
            // Update sees the key for this one frame only; Frame then clears it.
            Input.keyDown = key;
            PlayerLoop.Frame();
        }
        else if (w[0] == "wait" && w.Length == 2 && Number(w[1], out x)) {
            // Frames are 0.02 s each, so wait 1 runs about 50 frames and lets Invoke and coroutine
            // timers come due.
            PlayerLoop.Wait(x);
        }
        else {
            Console.WriteLine("unknown command: " + line);
        }
    }

    static bool Number(string text, out float value) {
        // The invariant culture makes the decimal point a dot on any machine, so 1.5 parses
        // everywhere; NumberStyles.Float also accepts exponents such as 1e1.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>
    /// Each call is one input event, because the frame clears both button flags at its end.
    /// </summary>
    static void Mouse(Vector3 position, bool down, bool up) {
        Input.mousePosition = position;
        Input.mouseDown = down;
        Input.mouseUp = up;
        PlayerLoop.Frame();
    }

    /// <summary>
    /// A tag also gives the object a 1-by-1 collider box, so only tagged objects can be hit by
    /// Physics.Raycast. x and y are world coordinates, because the position setter subtracts the
    /// parent's position.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = null) {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y, 0);
        if (tag != null) {
            o.tag = tag;
            o.AddComponent<Collider>();
        }
        return o;
    }

    static T Add<T>(string name, float x, float y, Transform parent, string tag = null) where T : Component, new() {
        return Make(name, x, y, parent, tag).AddComponent<T>();
    }

    static C_Buttons Button(C_Enums.me_ButtonType type, float x, float y, Transform parent) {
        // Naming the button after its type lets a command like click Play find it, and the buttons
        // tag is what the scenes' raycasts test for.
        C_Buttons b = Add<C_Buttons>(type.ToString(), x, y, parent, "buttons");
        b.m_type = type;
        return b;
    }

    static C_Pers Pers(string name, float x, float y, Transform parent) {
        C_Pers pers = Add<C_Pers>(name, x, y, parent);
        pers.gameObject.AddComponent<Animator>();
        return pers;
    }

    static Transform Lifted(string name, Transform parent) {
        // The lifted object is placed at world (0, 2), where both lifters stand, and as their
        // child it moves with them.
        return Make(name + "_lifted", 0, 2, parent).transform;
    }

    /// <summary>
    /// Builds the scene as the scene file would and runs every Awake and Start. Art and sound are
    /// blank placeholders: a name, and a length for clips.
    /// </summary>
    public static void Load(SystemLanguage language) {
        // Reset clears objects, behaviours, timers and time, so a second Load builds a fresh scene
        // instead of adding to the old one.
        PlayerLoop.Reset();
        Application.systemLanguage = language;
        Camera camera = Make("MainCamera", 0, 0).AddComponent<Camera>();
        Camera camera2 = Make("Camera2", 0, 0).AddComponent<Camera>();
        camera2.gameObject.AddComponent<Animator>();

        GameObject manager = Make("Manager", 0, 0);
        C_Menu menu = manager.AddComponent<C_Menu>();
        C_Sound sound = manager.AddComponent<C_Sound>();
        menu.m_MainCamera = camera;
        sound.mh_audioAction = Add<AudioSource>("voice", 0, 0, null);
        sound.mh_audioAction2 = Add<AudioSource>("effects", 0, 0, null);
        sound.mh_audioAction3 = Add<AudioSource>("music", 0, 0, null);
        // Clips 8 to 10 are Game6's lifts.
        for (int i = 0; i < 28; i++) {
            // Clips 8, 9 and 10 have length 2 and every other clip has length 1; Game6's items
            // take these indexes as 8 plus their place in ml_itemClown.
            sound.ml_audioAction2.Add(new AudioClip("sound" + i, i >= 8 && i <= 10 ? 2 : 1));
        }

        menu.mh_menu = Make("MenuScreen", 0, 0);
        C_Enums.me_ButtonType[] menuButtons = { C_Enums.me_ButtonType.Play, C_Enums.me_ButtonType.SoundOn,
            C_Enums.me_ButtonType.Lang, C_Enums.me_ButtonType.Like, C_Enums.me_ButtonType.MoreGame,
            C_Enums.me_ButtonType.Buy, C_Enums.me_ButtonType.Exit };
        for (int i = 0; i < menuButtons.Length; i++) {
            // The seven buttons are spaced 2 apart, from x = -6 to x = 6, along y = -4.
            Button(menuButtons[i], -6 + 2 * i, -4, menu.mh_menu.transform);
        }
        // Find succeeds here because the SoundOn button was just made and is still active.
        sound.mh_sprRend = GameObject.Find("SoundOn").AddComponent<SpriteRenderer>();
        sound.m_vkl = new Sprite { name = "sound_on" };
        sound.m_vikl = new Sprite { name = "sound_off" };
        sound.mh_sprRend.sprite = sound.m_vkl;

        menu.mh_lang = Make("LangScreen", 0, 0);
        foreach (C_Enums.me_Local local in Enum.GetValues(typeof(C_Enums.me_Local))) {
            // The count is read before this language is added, so RUS sits at x = -4, ENG at -2,
            // FRA at 0, PORT at 2 and ISP at 4.
            C_Lang lang = Add<C_Lang>(local.ToString(), -4 + 2 * sound.ml_lang.Count, 3, menu.mh_lang.transform, "lang");
            lang.m_lang = local;
            for (int i = 0; i < 15; i++) {
                lang.ml_action.Add(new AudioClip(local + "_voice" + i, 1));
            }
            sound.ml_lang.Add(lang);
        }

        menu.mh_Game = Make("Game", 0, 0);
        Transform game = menu.mh_Game.transform;
        // Game2 comes first: a scene entered during a frame must not see that frame's input again.
        menu.mh_Game2 = Make("Game2Scene", 0, 0, game);
        menu.mh_Game2.AddComponent<C_Game2>().m_MainCamera = camera;
        for (int i = 0; i < 4; i++) {
            // Adding i walks the enum, giving buttons Game3 to Game6 at x = -3, -1, 1 and 3.
            Button(C_Enums.me_ButtonType.Game3 + i, -3 + 2 * i, -4, menu.mh_Game2.transform);
        }

        menu.mh_Game1 = Make("Game1Scene", 0, 0, game);
        C_Game1 game1 = menu.mh_Game1.AddComponent<C_Game1>();
        game1.m_MainCamera = camera;
        C_Pers elephant = Pers("Elephant", 0, 0, menu.mh_Game1.transform);
        string[] clothes = { "Hat", "Scarf", "Boots" };
        for (int i = 0; i < clothes.Length; i++) {
            // The clothes start as children of the elephant at y = 2, 0.5 and -1. Their slots are
            // separate objects at x = -6 and y = 2, 0 and -2, matched by index.
            C_Item item = Add<C_Item>(clothes[i], 0, 2 - 1.5f * i, elephant.transform, "item");
            item.gameObject.AddComponent<SpriteRenderer>().sortingOrder = 2;
            item.mc_pers = elephant;
            game1.ml_item.Add(item);
            game1.ml_point.Add(Make("Slot" + (i + 1), -6, 2 - 2 * i, menu.mh_Game1.transform).transform);
        }
        Button(C_Enums.me_ButtonType.Game2, 6, 3, menu.mh_Game1.transform);

        menu.mh_Game3 = Make("Game3Scene", 0, 0, game);
        C_Game3 game3 = menu.mh_Game3.AddComponent<C_Game3>();
        game3.m_MainCamera = camera;
        game3.mc_dog = Pers("Dog", 0, 2, menu.mh_Game3.transform);
        foreach (C_Enums.me_itemType type in Enum.GetValues(typeof(C_Enums.me_itemType))) {
            C_ItemStrongMan item = Add<C_ItemStrongMan>(type.ToString(), -4 + 4 * game3.ml_item.Count, 0, menu.mh_Game3.transform, "item");
            item.m_itemType = type;
            item.m_liftObj = Lifted(type.ToString(), game3.mc_dog.transform);
            game3.ml_item.Add(item);
        }

        menu.mh_Game4 = Make("Game4Scene", 0, 0, game);
        C_Game4 game4 = menu.mh_Game4.AddComponent<C_Game4>();
        game4.m_MainCamera = camera;
        // This Elephant shares its name with Game1's, so a typed command finds whichever active
        // one was made first.
        game4.mc_slon = Pers("Elephant", 0, -2, menu.mh_Game4.transform);
        game4.m_point = Make("ThrowPoint", -7.4f, 2, menu.mh_Game4.transform).transform;
        string[] thrown = { "Ball1", "Ball2", "Ball3", "Banana", "Coconut" };
        foreach (string name in thrown) {
            C_ItemJungler item = Add<C_ItemJungler>(name, 0, 2, menu.mh_Game4.transform, "item");
            if (name.StartsWith("Ball")) {
                item.m_ball = Make(name + "_caught", 0, 0, game4.mc_slon.transform);
                game4.ml_ball.Add(item);
            }
            else {
                // Banana and Coconut parse by name into me_itemJungler, while balls keep
                // m_typeItem at its default, Ball.
                item.m_typeItem = (C_Enums.me_itemJungler)Enum.Parse(typeof(C_Enums.me_itemJungler), name);
                game4.ml_item.Add(item);
            }
        }

        menu.mh_Game5 = Make("Game5Scene", 0, 0, game);
        C_Game5 game5 = menu.mh_Game5.AddComponent<C_Game5>();
        game5.m_MainCamera = camera;
        game5.m_MainCamera2 = camera2;
        game5.mh_StartScene = Make("ChooseScene", 0, 0, menu.mh_Game5.transform);
        game5.mh_DressScene = Make("DressScene", 0, 0, menu.mh_Game5.transform);
        game5.mh_ramka = Make("Frame", 0, 0, menu.mh_Game5.transform);
        string[] children = { "Girl", "Boy" };
        for (int i = 0; i < children.Length; i++) {
            // Each child is tagged buttonPers and linked through m_dressPers to its own
            // dress-scene object; ml_pers keeps those objects in the same order.
            C_Pers child = Add<C_Pers>(children[i], -2 + 4 * i, 0, game5.mh_StartScene.transform, "buttonPers");
            child.m_dressPers = Make(children[i] + "_dress", 0, 0, game5.mh_DressScene.transform);
            game5.ml_pers.Add(child.m_dressPers);
        }
        string[] wear = { "Cap", "Glasses" };
        for (int i = 0; i < wear.Length; i++) {
            C_Item item = Add<C_Item>(wear[i], -5, 2 - 2 * i, game5.mh_DressScene.transform, "item");
            item.gameObject.AddComponent<SpriteRenderer>();
            game5.ml_item.Add(item);
        }
        // The photo is tagged so that it gets a collider and can be hit.
        Make("Photo", 5, -2, game5.mh_DressScene.transform, "foto");

        menu.mh_Game6 = Make("Game6Scene", 0, 0, game);
        C_Game6 game6 = menu.mh_Game6.AddComponent<C_Game6>();
        game6.m_MainCamera = camera;
        game6.mc_pedro = Pers("Pedro", 0, 2, menu.mh_Game6.transform);
        foreach (C_Enums.me_itemClown type in Enum.GetValues(typeof(C_Enums.me_itemClown))) {
            C_ItemClown item = Add<C_ItemClown>(type.ToString(), -4 + 4 * game6.ml_itemClown.Count, 0, menu.mh_Game6.transform, "item");
            item.m_item = type;
            // Computed before the Add, this gives Dumbbell clip 8, Kettlebell clip 9 and Barbell
            // clip 10, the length-2 clips.
            item.m_Audio = 8 + game6.ml_itemClown.Count;
            item.m_liftObj = Lifted(type.ToString(), game6.mc_pedro.transform);
            game6.ml_itemClown.Add(item);
        }

        // Runs every Awake and then every Start, in creation order, after all the references above
        // are set.
        PlayerLoop.Load();
    }
}
