// The start: does the host's part that Unity's player would do. It builds the scene, steps the frames at
// 1/60 s with the input that each typed line gives, and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// One frame at 60 frames per second, about 0.0167 s. Run's wait turns seconds into a count of
    /// these frames, and Step passes it to Engine.Step as the frame's delta time.
    /// </summary>
    const float Frame = 1 / 60f;

    public static void Main()
    {
        // The path is relative, so the preferences file is looked up in the working directory.
        BuildScene("playerprefs.txt");
        string line;
        // The quit flag is checked before each read, so once a frame has called quit, no further
        // line is read and the program ends.
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
            Console.Write(Run(line));
    }

    /// <summary>
    /// The game's scene, authored for 1920 x 1080 and shown on 1280 x 720; returns the tractor's script.
    /// </summary>
    public static IngameScript BuildScene(string prefsFile)
    {
        // This must come first: every new GameObject adds itself to Engine.scene, and NewScene
        // clears that list and resets input, volume, quality level 3 and the quit flag. That is
        // what lets BuildScene be called again for a fresh run on the same preferences.
        Engine.NewScene();
        PlayerPrefs.path = prefsFile;
        // Layout values below are in 1920 x 1080 pixels, and after the first frames they appear at
        // two thirds. For example, Sound's 1400,500 120x120 prints as 933,333 80x80.
        Screen.width = 1280;
        Screen.height = 720;

        // The tractor object carries the game script, and every object built below is wired into
        // one of its fields.
        IngameScript game = Add<IngameScript>("Tractor", null);
        game.transform.position = new Vector3(0f, 1.302356f, 65.29059f);
        game.transform.rotation = Quaternion.Euler(0, 270, 0);
        game.accelerationSpeed = 0.5f;
        game.saveData = game.gameObject.AddComponent<SaveData>();
        game.tractorRotation = new GameObject("TractorRotation");
        game.a1 = new GameObject("A1");
        game.a2 = new GameObject("A2");
        game.tribuehne = new GameObject("Tribuehne");
        game.bigWheelLeft = Add<Animator>("BigWheelLeft", null);
        game.bigWheelRight = Add<Animator>("BigWheelRight", null);
        game.smallWheelLeft = Add<Animator>("SmallWheelLeft", null);
        game.smallWheelRight = Add<Animator>("SmallWheelRight", null);
        game.wheel1 = Add<Animator>("Wheel1", null);
        game.wheel2 = Add<Animator>("Wheel2", null);
        game.wheel3 = Add<Animator>("Wheel3", null);
        game.wheel4 = Add<Animator>("Wheel4", null);
        game.wS1 = Add<ParticleEmitter>("WheelSmoke1", null);
        game.wS2 = Add<ParticleEmitter>("WheelSmoke2", null);
        game.dA = Add<ParticleEmitter>("Dust", null);
        game.eE1 = Add<ParticleEmitter>("Exhaust1", null);
        game.eE2 = Add<ParticleEmitter>("Exhaust2", null);
        game.engineTunrOn = Add<AudioSource>("EngineTurnOn", null);
        game.engineSound = Add<AudioSource>("EngineSound", null);
        game.metallicHit = Add<AudioSource>("MetallicHit", null);

        Animator camera = Add<Animator>("Main Camera", null);
        // The state name follows the Ingame bool on the very next call after SetBool, with no
        // transition time in between.
        camera.controller = bools => bools.GetValueOrDefault("Ingame") ? "Base Layer.IngameAnimation" : "Base Layer.MenuAnimation";
        camera.gameObject.AddComponent<CameraScript>();
        game.mainCamera = camera.gameObject;

        // Menu texts and buttons are children of MenuGUI, so deactivating it hides them all
        // through activeInHierarchy.
        GameObject menu = game.menuGUI = new GameObject("MenuGUI");
        game.Highscore1 = Text("Highscore1", menu);
        game.Highscore2 = Text("Highscore2", menu);
        game.Highscore3 = Text("Highscore3", menu);
        game.Highscore4 = Text("Highscore4", menu);
        game.Highscore5 = Text("Highscore5", menu);
        // Options is a top-level object, not a child of the menu; the Start and Options buttons
        // both get a reference to it.
        GameObject options = game.options = new GameObject("Options");
        Button start = Press<Button>("Start", menu, 760, 400, 400, 160, "start", "start pressed");
        start.ingScr = game;
        start.Options = options;
        Press<OptionsButton>("OptionsButton", menu, 760, 200, 400, 160, "options", "options pressed").Options = options;
        game.gts = new[] { SlideIn("Title", menu, 0, "title"), SlideIn("Pulling", menu, 1, "pulling") };

        Press<SoundCheckbox>("Sound", options, 1400, 500, 120, 120, "sound on", "sound off");
        // The quality text is shared, so both quality buttons write to the same line.
        GUIText quality = Text("QualityLevel", options);
        Press<IncreaseQualityLevelButton>("QualityUp", options, 1400, 300, 120, 120, "up", "up pressed").qualityLevel = quality;
        Press<DecreaseQualityLevelButton>("QualityDown", options, 1400, 100, 120, 120, "down", "down pressed").qualityLevel = quality;

        GameObject ingame = game.ingameGUI = new GameObject("IngameGUI");
        game.TimeLeft = Text("TimeLeft", ingame);
        // The timer shows this text, with its " s" suffix, until the pull updates it.
        game.TimeLeft.text = "120.00 s";
        game.MetersTravelled = Text("MetersTravelled", ingame);
        // The shadow has no text of its own; its TextCopy takes it from MetersTravelled.
        Text("MetersShadow", ingame).gameObject.AddComponent<TextCopy>().parentText = game.MetersTravelled;
        game.endscreen = new GameObject("Endscreen");
        // Endscreen is parented under IngameGUI, so hiding the in-game GUI hides the end screen
        // too.
        game.endscreen.transform.parent = ingame.transform;
        game.finished = Text("Finished", game.endscreen);
        game.score = Text("Score", game.endscreen);

        // A viewport of 0.5 with an inset of -200,-100 centres the 400x200 box on the screen. It
        // has no parent and starts inactive, so it neither shows nor runs until something
        // activates it.
        game.CountdownObject = Picture("CountdownObject", null, 0.5f, -200, -100, 400, 200, "countdown");
        game.CountdownObject.SetActive(false);
        return game;
    }

    static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        // The GameObject constructor adds the Transform and registers the object in the scene; a
        // parent is set only when one is given.
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    static GUIText Text(string name, GameObject parent)
    {
        GUIText text = Add<GUIText>(name, parent);
        // The tag lets these texts be found with FindGameObjectsWithTag("GUIText").
        text.gameObject.tag = "GUIText";
        return text;
    }

    /// <summary>
    /// A texture at the viewport position (viewport, viewport), moved by its inset in pixels.
    /// </summary>
    static GameObject Picture(string name, GameObject parent, float viewport, float x, float y, float width, float height, string texture)
    {
        GUITexture picture = Add<GUITexture>(name, parent);
        picture.gameObject.tag = "GUITexture";
        // Show and HitTest both place the box at position times screen size plus inset. With
        // viewport 0.5 and inset -200,-100 on 1280 x 720, the box's corner is at 440,260 before
        // any rescaling.
        picture.transform.position = new Vector3(viewport, viewport, 0);
        picture.pixelInset = new Rect(x, y, width, height);
        picture.texture = new Texture { name = texture };
        return picture.gameObject;
    }

    /// <summary>
    /// A texture with a script that swaps its normal and pressed textures.
    /// </summary>
    static T Press<T>(string name, GameObject parent, float x, float y, float width, float height, string normal, string pressed) where T : MonoBehaviour, new()
    {
        // Viewport 0 makes x and y plain pixels from the bottom left.
        GameObject go = Picture(name, parent, 0, x, y, width, height, normal);
        // T is only known to be a MonoBehaviour, so the fields are set through dynamic binding.
        // Each button type needs public members named normal and pressed that accept a Texture, or
        // these lines throw at run time.
        dynamic button = go.AddComponent<T>();
        button.normal = go.GetComponent<GUITexture>().texture;
        button.pressed = new Texture { name = pressed };
        return button;
    }

    /// <summary>
    /// A menu element 800 pixels up that slides in from the left edge (viewport 0) or the right (viewport 1).
    /// </summary>
    static GUIElementAnimation SlideIn(string name, GameObject parent, float viewport, string texture)
    {
        // Viewport 0 gives inset 0,800. Viewport 1 gives -400,-280 from the top right corner,
        // which is 800 up in 1080 with the box flush against the right edge. Both elements
        // therefore end at the same height.
        GameObject go = Picture(name, parent, viewport, -400 * viewport, 800 - 1080 * viewport, 400, 200, texture);
        GUIElementAnimation slide = go.AddComponent<GUIElementAnimation>();
        // The hit sound sits on its own top-level object, so hiding the menu does not deactivate
        // it.
        slide.hit = Add<AudioSource>(name + "Hit", null);
        return slide;
    }

    /// <summary>
    /// Runs one typed line and returns what it prints: the screen after a wait, the three forms for
    /// any line that is none of them.
    /// </summary>
    public static string Run(string line)
    {
        // Removing empty entries lets repeated spaces between words do no harm.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x = 0, y = 0;
        // With two words only word[1] is parsed and y stays 0. A failed parse or a negative value
        // makes numbers false, and the line falls through to the help text.
        bool numbers = word.Length > 1 && Number(word[1], out x) && (word.Length == 2 || Number(word[2], out y));
        Vector3 at = new Vector3(x, y, 0);
        if (numbers && word.Length == 3 && word[0] == "click")
        {
            // A click is two frames: one with the button down and held, then one with it released,
            // both at the same point.
            Step(new Touch[0], true, false, at);
            Step(new Touch[0], false, true, at);
            return "";
        }
        if (numbers && word.Length == 3 && word[0] == "touch")
        {
            // A touch is one frame with a Began touch and one with an Ended touch at the point;
            // all mouse flags are false in both.
            Step(new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } }, false, false, at);
            Step(new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Ended } }, false, false, at);
            return "";
        }
        if (numbers && word.Length == 2 && word[0] == "wait")
        {
            // Wait 1 gives Round(1 / (1/60)) = 60 frames and wait 0.1 gives 6. A wait too short to
            // round to one frame steps nothing but still prints the screen. The mouse stays where
            // the last click left it.
            for (int i = 0; i < Math.Round(x / Frame); i++)
                Step(new Touch[0], false, false, Input.mousePosition);
            return Show();
        }
        // Any other line, including a known word with a bad number or the wrong word count, runs
        // no frame.
        return "Type one of: click X Y, touch X Y, wait S (X and Y in pixels from the bottom left, S in seconds)\n";
    }

    static bool Number(string text, out float value)
    {
        // NaN fails the value >= 0 test, just as negative numbers do.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value >= 0;
    }

    /// <summary>
    /// One frame with this input; none once the game has quit.
    /// </summary>
    static void Step(Touch[] touches, bool down, bool up, Vector3 mouse)
    {
        // After a quit no frame runs, but Run still returns Show's text for a wait.
        if (Application.quitCalled)
            return;
        Input.touches = touches;
        // Held equals down here, so held is true only on the first frame of a click.
        Input.mouseDown = Input.mouseHeld = down;
        Input.mouseUp = up;
        Input.mousePosition = mouse;
        Engine.Step(Frame);
    }

    /// <summary>
    /// A line for each object active in the hierarchy that has a GUIText or a GUITexture, then the volume.
    /// </summary>
    static string Show()
    {
        StringBuilder screen = new StringBuilder();
        // The scene list is in creation order, so lines come out in the order BuildScene made the
        // objects.
        foreach (GameObject go in Engine.scene)
        {
            GUIText text = go.GetComponent<GUIText>();
            GUITexture picture = go.GetComponent<GUITexture>();
            // Objects under an inactive parent are skipped too, since activeInHierarchy checks the
            // whole chain of parents.
            if (!go.activeInHierarchy)
                continue;
            if (text != null)
                screen.AppendLine(go.name + " \"" + text.text + "\"" + (text.color.a < 1 ? " alpha " + text.color.a.ToString("0.00", CultureInfo.InvariantCulture) : ""));
            if (picture != null)
            {
                Rect r = picture.pixelInset;
                // The {2:0} and {3:0} formats round to whole pixels, so the Title's inset y of
                // 533.3 prints as 533.
                screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} [{1}] {2:0},{3:0} {4:0}x{5:0}", go.name, picture.texture.name,
                    go.transform.position.x * Screen.width + r.x, go.transform.position.y * Screen.height + r.y, r.width, r.height));
            }
        }
        // The volume is printed last with the invariant culture, as "volume 0" or "volume 1".
        return screen.Append("volume " + AudioListener.volume.ToString(CultureInfo.InvariantCulture) + "\n").ToString();
    }
}
