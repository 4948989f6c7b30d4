using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Base of the tests that play the game as the host joins it: its own scene builders from the first
/// scene on, and taps on the buttons by the names the screen shows.
/// </summary>
public abstract class HostTest : EngineTest
{
    // A fresh process, no menu visited yet: English and the local servers unless given.
    protected static void Launch(string language = null, string servers = null)
    {
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", language);
        Environment.SetEnvironmentVariable("GAME_SERVERS", servers);
        GlobalSettings.FirstMenu = false;
        Program.Register();
        SceneManager.LoadScene("Start");
        EngineHost.Run(3);
    }

    // Taps the button shown with that name and lets the time run; the screen after it.
    protected static string Tap(string button, float seconds = 0.5f)
    {
        Assert.True(Display.Tap(button), button + " not on the screen:\n" + Display.Render());
        EngineHost.Run(seconds);
        return Display.Render();
    }

    protected static StageData Stage(int id)
    {
        return ((AreaData)Database.GetItem(id / 1000 - 10, ItemType.Area)).GetStage(id);
    }

    // The menu starts the stage picked, as its last page does; the run ends as the first location's
    // cutscene is over and a tutorial, if any, is on the screen.
    protected static void Play(int stageId)
    {
        var stage = Stage(stageId);
        Database.SetSelectedItem(stage.Area);
        Database.SetSelectedItem(stage);
        UnityEngine.Object.FindObjectOfType<MainMenuManager>().StartLevel();
        EngineHost.Run(5);
    }

    // The stage's end board on the screen, or nothing while it is not up.
    protected static string Board()
    {
        return LevelScoreboard.Instance.Board.activeSelf ? Display.Render() : string.Empty;
    }

    // A touch, swipe or key as the host reads it, then the time runs.
    protected static void Gesture(string command, string arg, float seconds = 0.5f)
    {
        Assert.True(Program.Gesture(command, arg));
        EngineHost.Run(seconds);
    }

    // Touches the first enemy of that name (any, when none given) that the screen's 3D view shows.
    protected static void Pick(string enemy = "\\w+")
    {
        var shown = Regex.Match(Display.Render(), @"\[View\].*?" + enemy + @" \((\d+) (\d+)\)");
        Assert.True(shown.Success, "no " + enemy + " on the screen:\n" + Display.Render());
        Gesture("touch", shown.Groups[1] + " " + shown.Groups[2]);
    }

    // Through the tutorial pages on the screen: Next, or the enemy picked where a page asks for it.
    // A page that Next leaves pending shows a second later.
    protected static void PassTutorials()
    {
        while (Tutorials.Instance.IsVisible)
        {
            if (Display.Tap("Next"))
            {
                EngineHost.Run(1.5f);
            }
            else
            {
                Pick();
            }
        }
    }

    // Through the tutorial of the first stage, then the pause menu's quit and the end board's exit.
    protected static void QuitLevel()
    {
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        PassTutorials();
        Tap("Pause");
        Tap("QuitLevel", 12);
        Tap("Exit", 1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}
