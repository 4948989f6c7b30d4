using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity's part: registers the scenes, the Resources and the prefabs, loads the first scene and runs
/// the frames, reading the player's taps and keys from stdin.
/// </summary>
public static class Program
{
    static bool _Registered;

    /// <summary> Registers the scene builders, the prefabs and the Resources (once). </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Start", StartScene.Build);
        EngineHost.RegisterScene("MainMenu", MenuScene.Build);
        EngineHost.RegisterScene("Loading", LevelScene.BuildLoading);
        EngineHost.RegisterScene("Level1", LevelScene.Build);
        if (_Registered)
        {
            return;
        }
        _Registered = true;
        var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        foreach (var file in Directory.GetFiles(folder, "*.txt", SearchOption.AllDirectories))
        {
            var path = Path.ChangeExtension(Path.GetRelativePath(folder, file), null).Replace('\\', '/');
            EngineHost.RegisterResource(path, new TextAsset(File.ReadAllText(file)));
        }
        Prefabs.Register();
        // The game's servers: stand-ins on this machine; GAME_SERVERS=none (read at each request)
        // leaves the game without them.
        foreach (var server in GameServers.ServerList.Handlers)
        {
            EngineHost.RegisterWebHandler(server.Key, (url, body) => Setting("GAME_SERVERS", "local") == "none"
                ? throw new InvalidOperationException("Cannot resolve destination host") : server.Value(url, body));
        }
    }

    /// <summary> A start setting: an environment variable, or the default. </summary>
    public static string Setting(string name, string defaultValue)
    {
        var value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? defaultValue : value;
    }

    public static int Main()
    {
        Register();
        SceneManager.LoadScene("Start");
        Run(3f);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 2);
            var arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            float seconds;
            switch (parts[0].ToLowerInvariant())
            {
                case "":
                    continue;
                case "tap":
                    try
                    {
                        if (!Display.Tap(arg))
                        {
                            Console.WriteLine("(no button " + arg + " on the screen)");
                        }
                    }
                    catch (Exception e)
                    {
                        // As Unity does with a handler that throws: logged, and the game goes on.
                        Debug.LogException(e);
                    }
                    break;
                case "type":
                    var field = arg.Split(new[] { ' ' }, 2);
                    if (!Display.Type(field[0], field.Length > 1 ? field[1] : string.Empty))
                    {
                        Console.WriteLine("(no field " + field[0] + " on the screen)");
                    }
                    break;
                case "back":
                    Display.Back();
                    break;
                case "touch":
                case "swipe":
                case "key":
                    if (!Gesture(parts[0].ToLowerInvariant(), arg))
                    {
                        goto default;
                    }
                    break;
                case "wait":
                    if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds > 0)
                    {
                        Run(seconds);
                    }
                    break;
                case "quit":
                    EngineHost.Reset();
                    return 0;
                default:
                    Console.WriteLine("(commands: tap <button>, type <field> <text>, touch <x> <y>, swipe left|right|up|down, key <KeyCode>, back, wait <seconds>, quit)");
                    continue;
            }
            Run(0.5f);
        }
        EngineHost.Reset();
        return 0;
    }

    /// <summary>
    /// What the touch screen and the keys get: touch (x, y) a point, swipe (left, right, up or down)
    /// from the screen's middle, or key (a KeyCode name); false when the words are not one of these.
    /// </summary>
    public static bool Gesture(string command, string arg)
    {
        var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x, y;
        int side = Array.IndexOf(new[] { "left", "right", "down", "up" }, arg.ToLowerInvariant());
        KeyCode key;
        if (command == "touch" && xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
        {
            Touch(new Vector2(x, y), Vector2.zero);
        }
        else if (command == "swipe" && side >= 0)
        {
            Touch(new Vector2(Screen.width / 2, Screen.height / 2), new Vector2(side < 2 ? side * 2 - 1 : 0, side < 2 ? 0 : side * 2 - 5) * 200);
        }
        else if (command == "key" && Enum.TryParse(arg, true, out key))
        {
            EngineHost.PressKey(key);
        }
        else
        {
            return false;
        }
        return true;
    }

    // A finger put on the screen at a point and lifted a frame later, moved by drag.
    static void Touch(Vector2 point, Vector2 drag)
    {
        EngineHost.Touch(0, point, TouchPhase.Began);
        EngineHost.Frame();
        EngineHost.Touch(0, point + drag, TouchPhase.Ended);
    }

    static string _Scene;

    // Runs the frames in half-second steps, showing the screen as it changes, and after the first
    // frame of each scene loaded, which a loading scene may not outlast.
    static void Run(float seconds)
    {
        for (float t = 0; t < seconds && !EngineHost.QuitRequested; t += 0.5f)
        {
            for (float f = 0; f < Math.Min(0.5f, seconds - t) - 0.0001f; f += 1f / 30f)
            {
                var scene = SceneManager.GetActiveScene().name;
                EngineHost.Frame();
                if (scene != _Scene)
                {
                    _Scene = scene;
                    Display.Show(true);
                }
            }
            Display.Show(t + 0.5f >= seconds);
        }
    }
}
