// The console player: it builds the Menu and Game scenes in code, with the values their scene files
// would hold, plays typed commands as input and prints one line of what the screen shows after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Player
{
    /// <summary>
    /// Set only by the Application.quitting handler; it ends the input loop in Main and keeps a
    /// status line from printing after the Quit button.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        // Subscribed before the first command, so a Quit clicked at once is caught.
        Application.quitting += () => quit = true;
        Open("Menu");
        Console.WriteLine(Status());
        // The loop stops at the end of input, when ReadLine gives null, or as soon as a command
        // has set quit.
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            Command(line);
            if (!quit) Console.WriteLine(Status());
        }
    }

    public static void Open(string scene)
    {
        // Registered on every Open; assigning by key replaces the entry, so reopening is harmless,
        // and scene changes the scripts ask for later go through the same builders.
        SceneManager.builders["Menu"] = BuildMenu;
        SceneManager.builders["Game"] = BuildGame;
        // LoadScene only records the name; the frame of no time that follows clears the old
        // objects, runs the builder and sends Start, so Status can read the new scene right after
        // Open.
        SceneManager.LoadScene(scene);
        Engine.Frame(0);
    }

    // Each command but wait is followed by a frame of no time, so that the screen shows its effect.
    public static void Command(string line)
    {
        // Empty entries are dropped, so repeated spaces between words don't count as words.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the first is parsed with the invariant culture, and a word that isn't a
        // number becomes NaN, which the guards below reject: "move 0 x" gives [0, NaN] and falls
        // to default.
        var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
        // Only a two-word command names a button; Find skips inactive objects, so a button under a
        // hidden screen, or an object without a Button, leaves button null and the command is
        // ignored.
        var button = words.Length == 2 ? GameObject.Find(words[1])?.GetComponent<Button>() : null;
        switch (words.FirstOrDefault())
        {
            case "move" when numbers.Length == 2 && !numbers.Any(float.IsNaN):
                Perform("Move", new Vector2(numbers[0], numbers[1]));
                break;
            case "pause":
                Perform("Pause", null);
                break;
            // Seconds become frames at 60 a second, rounded: "wait 0.25" runs 15 frames, "wait
            // 0.02" rounds 1.2 to one, and "wait 0" runs none; a negative number falls to default.
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                for (int frame = (int)Math.Round(numbers[0] * 60); frame > 0; frame--) Engine.Frame(1 / 60f);
                return;
            // Buttons made by AddButton carry both effect scripts, so the click sound plays before
            // the button's action runs.
            case "click" when button != null:
                button.GetComponent<ButtonFXScript>().clickSound();
                button.onClick();
                break;
            case "hover" when button != null:
                button.GetComponent<ButtonFXScript>().hoverSound();
                button.GetComponent<ButtonAnimationScript>().upAnimation();
                break;
            case "leave" when button != null:
                button.GetComponent<ButtonAnimationScript>().downAnimation();
                break;
            // Unknown or malformed commands change nothing and run no frame.
            default:
                return;
        }
        // With zero seconds deltaTime is 0, so bodies don't move, but a pending scene load
        // happens, new components get Start and due coroutines resume.
        Engine.Frame(0);
    }

    static void Perform(string action, object value)
    {
        // Both Cate and PressToStart carry a PlayerInput, so one move reaches each of them.
        foreach (var input in Object.FindObjectsOfType<PlayerInput>()) input.Perform(action, value);
    }

    public static string Status()
    {
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            // sources[0] and sources[1] are read as music and effects, the order in which
            // AddAudioManager puts them on its object.
            var sources = Object.FindObjectsOfType<AudioSource>().Select(source => source.mute ? "muted" : "on").ToArray();
            return $"Menu | Music {Sprite("Music")}, Effects {Sprite("Effects")} | music {sources[0]}, effects {sources[1]}"
                + $" | {Screen.width}x{Screen.height} {Screen.fullScreenMode}";
        }
        var cate = GameObject.FindGameObjectWithTag("Player");
        var score = GameObject.FindGameObjectWithTag("Score").GetComponent<ScoreScript>();
        // PressToStart may be gone or inactive once play starts; then text is null and the status
        // leaves that part out.
        var text = GameObject.Find("PressToStart")?.GetComponent<TMP_Text>();
        // Only active pipes are listed: the hidden prefab built in BuildGame is skipped, its
        // clones are not.
        var pipes = Object.FindObjectsOfType<ObjectScript>().Select(p => $" x {p.transform.position.x:0.0} gap {p.transform.position.y:0.0}");
        return $"Game | time {Time.timeScale} | Cate y {cate.transform.position.y:0.00} {cate.GetComponent<SpriteRenderer>().sprite.name}"
            + $" | score {score.scoreText.text}, {score.highscoreText.text}"
            + (text != null ? $" | press to start (alpha {text.color.a})" : "")
            + (GameObject.Find("Pause") != null ? " | pause screen" : "")
            + (GameObject.Find("GameOver") != null ? " | game over screen" : "")
            + $" | pipes{string.Join(",", pipes)} | ground {GameObject.Find("Ground").GetComponent<MeshRenderer>().material.mainTextureOffset.x:0.000}";
    }

    /// <summary>
    /// Shows the sprite name on a button's image, such as "On" or "Off" for the audio toggles.
    /// </summary>
    static string Sprite(string button) => GameObject.Find(button).GetComponent<Button>().image.sprite.name;

    // Private fields under [SerializeField], set as Unity's scene loader sets them.
    static void Set(object target, string name, object value) =>
        target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

    /// <summary>
    /// Both sources sit on one object, music first; their private fields are filled through Set.
    /// </summary>
    static void AddAudioManager()
    {
        var audio = new GameObject("AudioManager");
        var manager = audio.AddComponent<AudioManagerScript>();
        Set(manager, "musicSource", audio.AddComponent<AudioSource>());
        Set(manager, "effectSource", audio.AddComponent<AudioSource>());
    }

    /// <summary>
    /// Giving a screen makes the button its child, so it is active, findable and clickable only
    /// while that screen is shown; without one the parent is null and the button is top-level.
    /// </summary>
    static Button AddButton(string name, GameObject screen = null)
    {
        var button = new GameObject(name);
        button.transform.parent = screen?.transform;
        var fx = button.AddComponent<ButtonFXScript>();
        Set(fx, "hover", new AudioClip("hover"));
        Set(fx, "click", new AudioClip("click"));
        button.AddComponent<ButtonAnimationScript>();
        return button.AddComponent<Button>();
    }

    /// <summary>
    /// setting names the private bool field that marks which audio this toggle drives,
    /// "_toggleMusic" or "_toggleEffect", and that field is set to true.
    /// </summary>
    static void AddToggle(string name, string setting)
    {
        var button = AddButton(name);
        var toggle = button.gameObject.AddComponent<ToggleAudioScript>();
        toggle.but = button;
        toggle.OnSprite = new Sprite("On");
        toggle.OffSprite = new Sprite("Off");
        Set(toggle, setting, true);
        button.onClick = toggle.toggle;
    }

    /// <summary>
    /// Deactivated right away, so Find and FindObjectsOfType pass over it and its children until it
    /// is shown.
    /// </summary>
    static GameObject AddHidden(string name)
    {
        var hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    /// <summary>
    /// offset is measured from the pipe's position; every box is one unit wide.
    /// </summary>
    static void AddBox(GameObject pipe, float y, float height, bool isTrigger)
    {
        var box = pipe.AddComponent<Collider2D>();
        (box.offset, box.size, box.isTrigger) = (new Vector2(0, y), new Vector2(1, height), isTrigger);
    }

    public static void BuildMenu()
    {
        AddAudioManager();
        var scene = new GameObject("Scene").AddComponent<ScenceManagerScript>();
        // The lambda captures scene, so the click reaches this scene's ScenceManagerScript.
        AddButton("Play").onClick = () => scene.changeScene("Game");
        AddToggle("Music", "_toggleMusic");
        AddToggle("Effects", "_toggleEffect");
        var resolution = AddButton("Resolution");
        resolution.onClick = resolution.gameObject.AddComponent<ScreenResolutionScript>().changeResolution;
        var quitButton = AddButton("Quit");
        quitButton.onClick = quitButton.gameObject.AddComponent<QuitGameScript>().exitGame;
    }

    public static void BuildGame()
    {
        AddAudioManager();
        var scene = new GameObject("Scene") { tag = "Scene" }.AddComponent<ScenceManagerScript>();
        // The game-over screen starts hidden and holds the "lose" clip on its PlaySoundScript; the
        // tests expect that sound once the screen appears.
        scene.gameOverScreen = AddHidden("GameOver");
        Set(scene.gameOverScreen.AddComponent<PlaySoundScript>(), "clip", new AudioClip("lose"));
        AddButton("Restart", scene.gameOverScreen).onClick = scene.restartGame;
        AddButton("Menu", scene.gameOverScreen).onClick = () => scene.changeScene("Menu");
        scene.pauseScreen = AddHidden("Pause");

        // Status finds Cate by the Player tag.
        var cate = new GameObject("Cate") { tag = "Player" };
        cate.AddComponent<SpriteRenderer>();
        // With gravityScale 2 the stub's physics takes 9.81 × 2 × dt off the vertical speed each
        // frame, about 0.327 in a frame of 1/60 s.
        cate.AddComponent<Rigidbody2D>().gravityScale = 2;
        cate.AddComponent<Collider2D>().size = new Vector2(0.8f, 0.8f);
        cate.AddComponent<PlayerInput>();
        var cateScript = cate.AddComponent<CateScript>();
        // The tests expect a flap to set the upward speed to this 5.
        cateScript.flapStrength = 5;
        // Order: up, flap, dead.
        cateScript.spriteArray = new[] { new Sprite("up"), new Sprite("flap"), new Sprite("dead") };
        Set(cateScript, "clip", new AudioClip("flap"));
        var pause = cate.AddComponent<PauseMenuScript>();
        AddButton("Resume", scene.pauseScreen).onClick = pause.pauseGame;
        // The pause screen's Menu button first lets PauseMenuScript undo the pause, then changes
        // scene.
        AddButton("Menu", scene.pauseScreen).onClick = () => { pause.mainMenu(); scene.changeScene("Menu"); };

        var pressToStart = new GameObject("PressToStart");
        var blink = pressToStart.AddComponent<BlinkText>();
        blink.text = pressToStart.AddComponent<TextMeshProUGUI>();
        blink.text.text = "press to start";
        pressToStart.AddComponent<PressToStartScript>().pressToStartText = pressToStart;
        // Its own PlayerInput lets the first move reach PressToStartScript.
        pressToStart.AddComponent<PlayerInput>();

        var score = new GameObject("Score") { tag = "Score" }.AddComponent<ScoreScript>();
        score.scoreText = new GameObject("ScoreText").AddComponent<TextMeshProUGUI>();
        score.scoreText.text = "0";
        score.highscoreText = new GameObject("HighscoreText").AddComponent<TextMeshProUGUI>();
        Set(score, "clip", new AudioClip("point"));

        // The pipe prefab: a gap of 3 between two pipes, with the score trigger in it.
        var pipe = AddHidden("Pipe");
        // Clones move left and go once past x -12; from the spawner's x 10 at the tests' speed of
        // 2 that takes 11 s.
        pipe.AddComponent<ObjectScript>().destroyZone = -12;
        // The tests expect score 5 to turn speed 2 into 2.5 and spawn rate 3 into 2.5, and, with
        // the spawn rate at its floor, gravity 2 into 2.2 and flap 5 into 5.3.
        var difficulty = pipe.AddComponent<ScoreCollider>();
        (difficulty.scoreSpeed, difficulty.speedIncrease, difficulty.spawnDecrease) = (5, 0.5f, 0.5f);
        (difficulty.animationIncrease, difficulty.gravityIncrease, difficulty.flapIncrease) = (0.005f, 0.2f, 0.3f);
        // The solid box centred 6.5 up and 10 high spans 1.5 to 11.5; the one below spans -11.5 to
        // -1.5.
        AddBox(pipe, 6.5f, 10, false);
        AddBox(pipe, -6.5f, 10, false);
        // The trigger box fills the 3-unit gap from -1.5 to 1.5.
        AddBox(pipe, 0, 3, true);

        var spawner = new GameObject("Spawner") { tag = "Spawn" };
        // New pipes appear at x 10.
        spawner.transform.position = new Vector3(10, 0, 0);
        // heightOffset 2 puts each gap's y between -2 and 2, as the pipe test expects.
        var spawn = spawner.AddComponent<ObjectSpawnerScript>();
        (spawn.objectName, spawn.spawnRate, spawn.heightOffset) = (pipe, 3, 2);

        // Parallax scrolls this renderer's texture offset, which Status prints.
        var ground = new GameObject("Ground");
        ground.AddComponent<MeshRenderer>();
        ground.AddComponent<Parallax>();
    }
}
