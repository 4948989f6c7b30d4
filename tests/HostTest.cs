using System;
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

    // Through the tutorial of the first stage, then the pause menu's quit and the end board's exit.
    protected static void QuitLevel()
    {
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        for (int i = 0; i < 6; i++)
        {
            Tap("Next");
        }
        Tap("Pause");
        Tap("QuitLevel", 12);
        Tap("Exit", 1);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}
