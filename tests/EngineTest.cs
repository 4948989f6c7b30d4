using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test that runs game code: one PlayerPrefs folder of the tests' own, the services'
/// folders (cloud, game servers) of their own and empty, and an engine that starts empty, as after a
/// fresh start of the game.
/// </summary>
public abstract class EngineTest : IDisposable
{
    static readonly string PrefsFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    protected EngineTest()
    {
        Environment.SetEnvironmentVariable("GAME_PREFS_DIR", PrefsFolder);
        foreach (var service in new[] { "GAME_CLOUD_DIR", "GAME_SERVERS_DIR" })
        {
            var folder = Path.Combine(PrefsFolder + "-services", service);
            Environment.SetEnvironmentVariable(service, folder);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    // Frames until done() holds; false when the seconds run out first.
    protected static bool Until(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds; t += 1f / 30f)
        {
            EngineHost.Frame();
            if (done())
            {
                return true;
            }
        }
        return false;
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }
}
