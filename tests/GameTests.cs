/*
 * Plays the game end to end through Program.Run and Program.Do, catches what it prints in a
 * StringWriter, and reads its state through the static Engine, SceneManager and GameObject.Find.
 * Play starts a fresh run on _MainMenu and Open then jumps to one scene of the build list. Do and
 * Frames carry on whatever run the test last started, so a Play or Open must come before them.
 * Each wait step is one 0.02 s frame, so timings are checked as frame counts or as waits just
 * short of and just past a limit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the example's scenes and typed commands.
public class GameTests
{
    /// <summary>
    /// Replaced by every Play, so Do returns all output since the latest Play, not only its own.
    /// </summary>
    StringWriter output;

    string Play(params string[] lines)
    {
        // Console.SetOut redirects output for the whole process, so the previous writer stops
        // receiving text.
        Console.SetOut(output = new StringWriter());
        Program.Run(new StringReader(string.Join("\n", lines)));
        return output.ToString();
    }

    // Starts the game and loads a scene of the build list, then runs its first frame.
    void Open(string scene)
    {
        Play();
        SceneManager.LoadScene(scene);
        // Two frames: the first ends by loading the scene and starting its scripts, and the second
        // runs its first Update.
        Do("wait 0.04");
    }

    string Do(params string[] lines)
    {
        foreach (var line in lines) Program.Do(line);
        return output.ToString();
    }

    // Runs frames until done holds, at most 20 s of them, and says how many it ran.
    int Frames(Func<bool> done)
    {
        var n = 0;
        // 1000 frames of 0.02 s make the 20 s; a condition true from the start gives 0, and one
        // never met gives 1000.
        for (; n < 1000 && !done(); n++) Do("wait 0.02");
        return n;
    }

    static string Scene => Engine.build[SceneManager.GetActiveScene().buildIndex].name;
    /// <summary>
    /// Throws NullReferenceException when no active object has the name.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Maps the prompt text shown in DisplayerBox to the key name that "press" takes.
    /// </summary>
    static readonly Dictionary<string, string> Keys = new()
    {
        ["[UP]"] = "UpArrow", ["[DOWN]"] = "DownArrow", ["[LEFT]"] = "LeftArrow", ["[RIGHT]"] = "RightArrow",
    };

    [Fact]
    public void MainMenuStartsTheWorkshopOrTheCreditsAndQuits()
    {
        Play("click MainMenu PlayGame");
        Assert.Equal("_WorkshopScene", Scene);
        Assert.Equal("Scene: _MainMenu\nScene: _Credits\n", Play("click MainMenu PlayCredits"));
        // QuitGame sets Engine.quit, so Run stops reading and the PlayGame line never runs,
        // leaving _MainMenu loaded.
        Assert.EndsWith("Quiting Game\n", Play("click MainMenu QuitGame", "click MainMenu PlayGame"));
        Assert.Equal("_MainMenu", Scene);
    }

    [Fact]
    public void CreditsGoBackToTheMainMenu()
    {
        Play("click MainMenu PlayCredits", "click Credits BacktoMain");
        Assert.Equal("_MainMenu", Scene);
    }

    [Fact]
    public void WorkshopStartsEachMinigameOrGoesBackToTheMenu()
    {
        foreach (var (button, scene) in new[] { ("BagStart", "Bag_1"), ("CouchStart", "Couch_1"), ("ShoesStart", "Shoes_1"), ("VaseStart", "Vase_1"), ("BackToMainMenu", "_MainMenu") })
        {
            var log = Play("click MainMenu PlayGame", "click Workshop " + button);
            Assert.Equal(scene, Scene);
            // Only the four minigame buttons log the start message; going back to the menu does
            // not.
            Assert.Equal(button != "BackToMainMenu", log.Contains("Starting MiniGame!"));
        }
    }

    [Fact]
    public void PlayerWalksRunsFlipsAndJumpsOnceMoreInTheAir()
    {
        // 50 frames at the walking speed of 5 should carry the player about 5 units from x 0.
        Play("click MainMenu PlayGame", "press RightArrow", "wait 1");
        var player = GameObject.Find("Player");
        var body = player.GetComponent<Rigidbody2D>();
        var speedMove = player.GetComponent<Animator>().floats;
        Assert.InRange(player.transform.position.x, 4.9f, 5.1f);
        Do("release RightArrow", "press LeftArrow", "press LeftShift");
        // With LeftShift held the speed is expected to double to 10, and moving left turns the
        // sprite with a negative x scale.
        Assert.Equal(-10, body.velocity.x);
        Assert.Equal(-1, player.transform.localScale.x);
        Assert.Equal(1, speedMove["speedMove"]);
        Do("release LeftArrow", "release LeftShift", "press UpArrow");
        Assert.Equal(0, speedMove["speedMove"]);
        Assert.Equal(10, body.velocity.y);
        // After 10 frames in the air a second press still gives the full jump force, but a third
        // press before landing does not; three seconds bring the player down, so a press jumps
        // fully again.
        Do("release UpArrow", "wait 0.2", "press UpArrow");
        Assert.Equal(10, body.velocity.y);
        Do("release UpArrow", "press UpArrow");
        Assert.True(body.velocity.y < 10);
        Do("release UpArrow", "wait 3", "press UpArrow");
        Assert.Equal(10, body.velocity.y);
    }

    [Fact]
    public void EscapePausesAndStopsWaitsUntilEscapeOrResume()
    {
        Open("Bag_2");
        var result = Get<Text>("PassBox");
        // With Time.timeScale at 0 every deltaTime is 0, so five seconds of frames advance no
        // coroutine wait and the prompt gets no result.
        Do("press Escape", "release Escape", "wait 5");
        Assert.True(PauseMenu.GamePaused);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("PausePanel"));
        Assert.Equal("", result.text);
        Do("press Escape", "release Escape");
        // The second Escape hides the panel again, and GameObject.Find skips inactive objects.
        Assert.Null(GameObject.Find("PausePanel"));
        // Once time runs again, the unanswered prompt fails after about 3.5 s, matching the 172 to
        // 176 frames checked below.
        Do("wait 3.5");
        Assert.Equal("FAILED", result.text);
        Do("press Escape", "release Escape", "click PauseMenu Resume");
        Assert.False(PauseMenu.GamePaused);
        Assert.Equal(1, Time.timeScale);
        Do("click PauseMenu quitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PauseRestartAndQuitToMenuLoadTheirScenesWithTimeRunning()
    {
        foreach (var (button, scene) in new[] { ("restartLevel", "Bag_2"), ("quitMenu", "_MainMenu") })
        {
            Open("Bag_2");
            // The click's scene load takes effect at the end of the frame after it, so the log
            // ends with both scene names.
            Assert.EndsWith($"Scene: Bag_2\nScene: {scene}\n", Do("press Escape", "release Escape", "click PauseMenu " + button));
            Assert.False(PauseMenu.GamePaused);
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void Bag1PiecesFollowTheDragSnapToSlotsAndTheFourthDragLoadsBag2()
    {
        Play("click MainMenu PlayGame", "click Workshop BagStart", "drag Piece1 10 20", "drag Piece2 0 0 Slot3", "drag Piece3 0 0");
        // 10, 20 pixels on a canvas of scale 2.
        Assert.Equal(new Vector2(105, 10), Get<RectTransform>("Piece1").anchoredPosition);
        // Piece2, dropped on Slot3, takes Slot3's position.
        Assert.Equal(new Vector2(300, 200), Get<RectTransform>("Piece2").anchoredPosition);
        Assert.Equal("Bag_1", Scene);
        // The fourth drag loads Bag_2 even though only one piece has been dropped on a slot.
        Do("drag Piece4 0 0");
        Assert.Equal("Bag_2", Scene);
    }

    [Fact]
    public void Bag2ShowsPassForTheMatchingArrowAndTheFourthPassLoadsBag3()
    {
        Open("Bag_2");
        var prompt = Get<Text>("DisplayerBox");
        var result = Get<Text>("PassBox");
        for (var pass = 1; pass <= 4; pass++)
        {
            var key = Keys[prompt.text];
            Do("press " + key, "release " + key);
            Assert.Equal("PASS", result.text);
            // PASS clears after about 2 s, and the next prompt follows about 2 s later; after the
            // fourth pass Bag_3 loads instead.
            Assert.InRange(Frames(() => result.text == ""), 97, 100);
            Assert.InRange(Frames(() => prompt.text != "" || Scene == "Bag_3"), 99, 102);
        }
        Assert.Equal("Bag_3", Scene);
    }

    [Fact]
    public void Bag2FailsUnansweredPromptsDrawsAllFourAndRightDuringFailedIsNoPass()
    {
        Open("Bag_2");
        var prompt = Get<Text>("DisplayerBox");
        var result = Get<Text>("PassBox");
        var seen = new HashSet<string>();
        // Prompts are drawn at random, so rounds go on until all four have been seen, with 60
        // rounds at most.
        for (var round = 0; round < 60 && seen.Count < 4; round++)
        {
            seen.Add(prompt.text);
            Assert.InRange(Frames(() => result.text == "FAILED"), 172, 176);
            // A key pressed while FAILED is showing gives no PASS.
            Do("press RightArrow", "release RightArrow");
            Assert.Equal("FAILED", result.text);
            Frames(() => prompt.text != "" && result.text == "");
        }
        Assert.Equal(Keys.Keys.Order(), seen.Order());
        // BagCount stays 0 when no prompt was answered.
        Assert.Equal(0, Get<QTEMINIGAME>("QTE").BagCount);
    }

    [Fact]
    public void Bag3BladeWithItsTrailCutsEachSandingAreaWhileHeldThenBag4Loads()
    {
        Open("Bag_3");
        // With the button not yet pressed, the pointer passing over an area cuts nothing.
        Do("mouse 100 100", "mouse 50 50");
        Assert.Equal(new Vector3(100, 100, 0), GameObject.Find("SandingArea").transform.position);
        // With the button held, reaching (100, 100) and then (200, 100) cuts the first two areas,
        // and a copy of the trail follows the blade.
        Do("down", "mouse 100 100", "mouse 200 100");
        var trail = GameObject.Find("BladeTrail(Clone)");
        Assert.Equal(new Vector3(200, 100, 0), trail.transform.position);
        // Two seconds after the button is released the trail copy has been destroyed, so it tests
        // false.
        Do("up", "mouse 300 100", "wait 2");
        Assert.False(trail);
        // Only the third area is left: with the button up, the blade stays where it was.
        Assert.Equal(new Vector3(300, 100, 0), GameObject.Find("SandingArea").transform.position);
        // Pressing again brings the blade to (300, 100), which cuts the last area, and Bag_4 loads
        // within these two frames.
        Do("down", "wait 0.04");
        Assert.Equal("Bag_4", Scene);
    }

    [Fact]
    public void Bag4SpongeHeldWipesEveryPaintThenBag5Loads()
    {
        Open("Bag_4");
        Do("mouse 0 0", "down", "mouse 100 100");
        Assert.Equal(new Vector3(100, 100, 0), GameObject.Find("Sponge").transform.position);
        // Passing over the three spots with the button held wipes them all.
        Do("mouse 200 100", "mouse 300 100", "wait 0.04");
        Assert.Equal("Bag_5", Scene);
    }

    [Fact]
    public void Bag4TimerLoadsGameOverAtZeroUnlessTheSpongeHasFinished()
    {
        Open("Bag_4");
        // The timer runs out between 29.9 and 30.1 s into the scene.
        Do("wait 29.9");
        Assert.Equal("Bag_4", Scene);
        Do("wait 0.2");
        Assert.Equal("_GameOver", Scene);
        Open("Bag_4");
        // Setting timepass keeps the timer from loading _GameOver.
        Get<ClickDrag>("Sponge").timepass = true;
        Do("wait 31");
        Assert.Equal("Bag_4", Scene);
    }

    [Fact]
    public void WinScreenShowsTheTimeAndGoesToTheMenuOrTheWorkshop()
    {
        // Each button is written as the object and the method, as click takes them.
        foreach (var (button, scene) in new[] { ("Win RestartGame", "_WorkshopScene"), ("Win BackToMenu", "_MainMenu"), ("Score BackToMainMenu", "_MainMenu") })
        {
            Open("Bag_5");
            // Opened directly, the win screen shows a time of 0.
            Assert.Equal("Time: 0", Get<Text>("Score").text);
            Do("click " + button);
            Assert.Equal(scene, Scene);
        }
    }

    [Fact]
    public void GameOverGoesBackToTheWorkshopOrTheMenu()
    {
        foreach (var (button, scene) in new[] { ("GoBackToWorkshop", "_WorkshopScene"), ("GoBackToMainMenu", "_MainMenu") })
        {
            Open("_GameOver");
            Do("click GameOver " + button);
            Assert.Equal(scene, Scene);
        }
    }

    [Fact]
    public void GlobalGameManagerSetsLossThruTimeOnlyWhenTimeLeftReachesZero()
    {
        // Starting from the workshop, lossThruTime turns true between 59.9 and 60.1 s.
        Play("click MainMenu PlayGame", "wait 59.9");
        var manager = Get<GlobalGameManager>("GlobalGameManager");
        Assert.False(manager.lossThruTime);
        Do("wait 0.2");
        Assert.True(manager.lossThruTime);
    }
}
