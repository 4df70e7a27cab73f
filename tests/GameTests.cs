/*
 * Drives the game through Player's commands and status line and checks the result of each feature:
 * the menu's audio toggles, resolution cycling, quitting, button effects, scene changes, the
 * frozen start, flapping, pipes, scoring, difficulty steps, game over, pausing and restart. The
 * constructor resets the statics the scripts keep and the saved settings, and sends console output
 * into a buffer so that printed sounds can be asserted. Open and Run feed commands to Player and
 * return the status line after the last one, while PassPipe stages a pass through a gap.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// One class, so that the tests run one at a time: the game keeps its state in statics.
public class GameTests
{
    /// <summary>
    /// Collects everything a test prints, including the "sound:" lines and debug messages.
    /// </summary>
    readonly StringWriter output = new();

    public GameTests()
    {
        // xUnit makes a new instance for each test, so this reset runs before every one.
        Console.SetOut(output);
        // The audio manager outlives scene loads, so one left by an earlier test is destroyed and
        // its instance cleared, leaving the next scene to make a fresh one.
        foreach (var audio in Object.FindObjectsOfType<AudioManagerScript>()) Object.Destroy(audio.gameObject);
        AudioManagerScript.instance = null;
        ToggleAudioScript.musicOn = PauseMenuScript.isPaused = false;
        ToggleAudioScript.effectOn = true;
        ScoreScript.playerScore = 0;
        ObjectScript.moveSpeed = 2;
        Parallax.animationSpeed = .01f;
        Time.timeScale = 1;
        // Every test starts from these saved settings; the first menu test shows how they appear.
        PlayerPrefs.SetInt("musicMute", 0);
        PlayerPrefs.SetInt("effectMute", 1);
        PlayerPrefs.SetInt("highscore", 0);
    }

    static string Open(string scene, params string[] commands)
    {
        Player.Open(scene);
        return Run(commands);
    }

    static string Run(params string[] commands)
    {
        foreach (var command in commands) Player.Command(command);
        return Player.Status();
    }

    /// <summary>
    /// Looked up on each use, since every scene load builds new objects.
    /// </summary>
    static Transform Cate => GameObject.Find("Cate").transform;

    static ObjectSpawnerScript Spawner => GameObject.Find("Spawner").GetComponent<ObjectSpawnerScript>();

    static (float, float) GravityAndFlap => (Cate.GetComponent<Rigidbody2D>().gravityScale, Cate.GetComponent<CateScript>().flapStrength);

    static ObjectScript[] Pipes => Object.FindObjectsOfType<ObjectScript>();

    // Takes the first pipe out of Cate's way, then puts its gap on Cate for a frame.
    static string PassPipe(int scoreBefore)
    {
        // Setting the score first makes the pass end at scoreBefore + 1.
        ScoreScript.playerScore = scoreBefore;
        // The first frame takes the pipe away so Cate stops touching its trigger; without it the
        // second placement would not count as a new enter. Each "wait 0.02" is one frame.
        Pipes[0].transform.position = new Vector3(50, 0, 0);
        Run("wait 0.02");
        // On Cate's position the 3-high trigger surrounds Cate's 0.8 box, while the solid boxes,
        // from 1.5 outward, stay clear of it.
        Pipes[0].transform.position = Cate.position;
        return Run("wait 0.02");
    }

    [Fact]
    public void MenuOpensWithSavedAudioSettingsAndEachToggleShowsItsOwn()
    {
        Assert.Contains("Music Off, Effects On | music muted, effects on", Open("Menu"));
    }

    [Fact]
    public void TogglesFlipMuteSettingAndSpriteAndBack()
    {
        Assert.Contains("Music On, Effects Off | music on, effects muted", Open("Menu", "click Music", "click Effects"));
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("musicMute", 0), PlayerPrefs.GetInt("effectMute", 0)));
        Assert.Contains("Music Off, Effects On | music muted, effects on", Run("click Music", "click Effects"));
    }

    [Fact]
    public void ResolutionGoesRoundItsFourModes()
    {
        Assert.EndsWith("1366x768 ExclusiveFullScreen", Open("Menu", "click Resolution"));
        Assert.EndsWith("1280x720 Windowed", Run("click Resolution"));
        Assert.EndsWith("854x480 Windowed", Run("click Resolution"));
        Assert.EndsWith("1920x1080 ExclusiveFullScreen", Run("click Resolution"));
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        var quit = false;
        Application.quitting += () => quit = true;
        Open("Menu", "click Quit");
        Assert.True(quit);
    }

    [Fact]
    public void ButtonsSoundAndPopUpOnHoverAndDownOnLeave()
    {
        Open("Menu");
        var play = GameObject.Find("Play").transform;
        Run("hover Play");
        Assert.Equal(2, play.position.y);
        Run("leave Play", "click Play");
        Assert.Equal(0, play.position.y);
        // Leave makes no sound, so only the hover and the click are heard.
        Assert.Equal("sound: hover\nsound: click\n", output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void PlayAndMenuChangeSceneWithOneAudioManagerThePauseResetAndEachToggleOnItsOwnSetting()
    {
        Open("Menu", "click Music", "click Effects");
        var audio = AudioManagerScript.instance;
        Assert.StartsWith("Game", Run("click Play", "move 0 1"));
        // Passing at score 4 reaches 5 and raises the speeds, so the last assert shows that a
        // fresh Game scene puts them back.
        PassPipe(4);
        Assert.StartsWith("Menu | Music On, Effects Off", Run("pause", "click Menu"));
        Assert.False(PauseMenuScript.isPaused);
        Assert.Equal(1, Time.timeScale);
        Assert.Same(audio, Assert.Single(Object.FindObjectsOfType<AudioManagerScript>()));
        Run("click Play");
        Assert.Equal((0, 2f, .01f), (ScoreScript.playerScore, ObjectScript.moveSpeed, Parallax.animationSpeed));
    }

    [Fact]
    public void GameWaitsFrozenWithABlinkingTextUntilTheFirstMove()
    {
        // 0.25 s is 15 frames; time stays 0 and the text blinks until a move.
        Assert.Matches("time 0 .* press to start \\(alpha 0\\)", Open("Game", "wait 0.25"));
        Assert.Contains("press to start (alpha 1)", Run("wait 0.5"));
        GameObject.Find("PressToStart").GetComponent<TMPro.TMP_Text>().color = new Color(1, 1, 1, .5f);
        Assert.Contains("(alpha 0)", Run("wait 0.5"));
        var status = Run("move 0 1");
        Assert.StartsWith("Game | time 1", status);
        Assert.DoesNotContain("press to start", status);
    }

    [Fact]
    public void MoveFlapsWithSoundAndSpriteAndGravityPullsDown()
    {
        // The frame after the move has no time, so y stays 0 while the speed is already 5.
        Assert.Contains("Cate y 0.00 flap", Open("Game", "move 0 1"));
        var body = Cate.GetComponent<Rigidbody2D>();
        Assert.Equal(5, body.velocity.y);
        Assert.Contains("sound: flap", output.ToString());
        // 30 frames take 2 × 9.81 × 0.5 ≈ 9.8 off the speed, leaving it near -4.8.
        Run("wait 0.5");
        Assert.True(body.velocity.y < 0);
    }

    [Fact]
    public void PipesSpawnMoveLeftAndGoPastTheDestroyZoneWhileTheGroundScrolls()
    {
        Open("Game", "move 0 1");
        var first = Pipes[0];
        Assert.InRange(first.transform.position.y, -2, 2);
        Assert.Contains("ground 0.010", Run("wait 1"));
        // At speed 2 the first pipe goes from x 10 to 8 in one second.
        Assert.Equal(8, first.transform.position.x, 1);
        Run("wait 5.1");
        Assert.Equal(3, Pipes.Length);
        // By now 11.1 s have passed, and the first pipe crossed -12 at 11 s.
        Run("wait 5");
        Assert.DoesNotContain(first, Pipes);
    }

    [Fact]
    public void PassingAGapScoresWithSoundAndSavesTheHighscore()
    {
        Open("Game", "move 0 1");
        Assert.Contains("score 1,", PassPipe(0));
        Assert.Contains("sound: point", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("highscore", 0));
        PlayerPrefs.SetInt("highscore", 3);
        Open("Game", "move 0 1");
        Assert.Contains("score 2, Highscore: 3", PassPipe(1));
        Assert.Equal(3, PlayerPrefs.GetInt("highscore", 0));
    }

    [Fact]
    public void DifficultyRisesAtEachMultipleOfScoreSpeed()
    {
        Open("Game", "move 0 1");
        PassPipe(4);
        Assert.Equal((2.5f, 2.5f), (ObjectScript.moveSpeed, Spawner.spawnRate));
        Assert.Equal(.015f, Parallax.animationSpeed, 5);
        Assert.Equal((2f, 5f), GravityAndFlap);
        Assert.Contains("Increased speed", output.ToString());
        // Score 6 is no multiple of 5, so nothing changes.
        PassPipe(5);
        Assert.Equal(2.5f, ObjectScript.moveSpeed);
    }

    [Fact]
    public void AtTheSpawnRateFloorGravityAndFlapGrowUntilMaxSpeed()
    {
        Open("Game", "move 0 1");
        Spawner.spawnRate = 1;
        PassPipe(4);
        // With the spawn rate at its floor, gravity and flap grow by 0.2 and 0.3 instead.
        Assert.Equal((2.5f, .97f, (2.2f, 5.3f)), (ObjectScript.moveSpeed, Spawner.spawnRate, GravityAndFlap));
        // At 8.5 the speed is at its top, and at score 10 nothing else grows either.
        ObjectScript.moveSpeed = 8.5f;
        PassPipe(9);
        Assert.Equal((8.5f, .97f, (2.2f, 5.3f)), (ObjectScript.moveSpeed, Spawner.spawnRate, GravityAndFlap));
    }

    [Fact]
    public void HittingAPipeShowsGameOverWithSoundStopsInputAndShowsTheDeadSprite()
    {
        Open("Game", "move 0 1");
        // 6.5 below Cate, the pipe's upper solid box is centred on Cate.
        Pipes[0].transform.position = Cate.position + new Vector3(0, -6.5f, 0);
        // Three frames.
        Assert.Matches("dead .* game over screen", Run("wait 0.05"));
        Assert.Contains("sound: lose", output.ToString());
        var velocity = Cate.GetComponent<Rigidbody2D>().velocity;
        Run("move 0 1");
        Assert.Equal(velocity, Cate.GetComponent<Rigidbody2D>().velocity);
    }

    [Theory]
    [InlineData(5.6f)]
    [InlineData(-5.6f)]
    public void LeavingTheDeadZoneEndsTheGame(float y)
    {
        Open("Game", "move 0 0");
        Cate.position = new Vector3(0, y, 0);
        // The first move starts the game; the second runs a frame in which Cate is already
        // outside.
        Assert.Contains("game over screen", Run("move 0 0"));
    }

    [Fact]
    public void PauseAndResumeFreezeAndRestartTime()
    {
        Assert.Matches("time 0 .* pause screen", Open("Game", "move 0 1", "pause"));
        Assert.DoesNotContain("pause screen", Run("click Resume"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestartLoadsTheGameWithScoreAndSpeedsBackToTheirStart()
    {
        Open("Game", "move 0 1");
        PassPipe(4);
        // -6 lies past the -5.6 of the test above, so the wait ends the game, and the highscore of
        // 5 was saved by the pass.
        Cate.position = new Vector3(0, -6, 0);
        Assert.Contains("score 0, Highscore: 5", Run("wait 0.02", "click Restart"));
        Assert.Equal((0, 2f, .01f), (ScoreScript.playerScore, ObjectScript.moveSpeed, Parallax.animationSpeed));
    }
}
