using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen and the touch: what the player sees now (the page, dialog or panel each scene says is
/// in front) with its visible texts, its lit marks and the names of its active, interactable buttons,
/// toggles, sliders and input fields.
/// </summary>
public static class Display
{
    /// <summary> Set by each scene builder: the objects in front, the first one being the focus. </summary>
    public static Func<IEnumerable<Component>> Front = () => new Component[0];

    /// <summary> Set by a scene with a 3D view: a line telling what it shows, or null. </summary>
    public static Func<string> View = () => null;

    static string _Last = string.Empty;

    public static string Render()
    {
        var sb = new StringBuilder();
        foreach (var panel in Panels())
        {
            sb.Append('[').Append(panel.Root.name).Append(']');
            foreach (var t in panel.Texts)
            {
                sb.Append("  ").Append(t);
            }
            if (panel.Widgets.Count > 0)
            {
                sb.Append("\n   >");
                foreach (var w in panel.Widgets)
                {
                    var toggle = w.Value as Toggle;
                    var slider = w.Value as Slider;
                    var field = w.Value as InputField;
                    sb.Append("  ").Append(w.Key).Append(toggle != null ? (toggle.isOn ? "[on]" : "[off]")
                        : slider != null ? "[" + slider.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "]+-"
                        : field != null ? "[\"" + field.text + "\"]" : string.Empty);
                }
            }
            sb.Append('\n');
        }
        var view = View();
        if (view != null)
        {
            sb.Append(view).Append('\n');
        }
        return sb.ToString();
    }

    /// <summary>
    /// Prints the screen when it differs from what was printed last; while time runs on (settled
    /// false) only when more than its numbers changed, so a ticking clock doesn't flood the output.
    /// </summary>
    public static void Show(bool settled)
    {
        Opened("share sheet: ", NativeShare.Shared);
        Opened(string.Empty, Skill.Android.AndroidUtil.Instance.Calls);
        Opened("OpenURL ", EngineHost.OpenedUrls);
        var s = Render();
        if (s != _Last && (settled || Shape(s) != Shape(_Last)))
        {
            Console.Write(s);
            _Last = s;
        }
    }

    static readonly Dictionary<List<string>, int> _Opened = new Dictionary<List<string>, int>();

    // What the device would open (the share sheet, a market or rate page, a mail, a URL), printed once
    // from the stand-ins' records.
    static void Opened(string what, List<string> records)
    {
        int n;
        _Opened.TryGetValue(records, out n);
        for (; n < records.Count; n++)
        {
            Console.WriteLine("(device opens) " + what + records[n].Replace("\n", " / "));
        }
        _Opened[records] = n;
    }

    static string Shape(string s)
    {
        return System.Text.RegularExpressions.Regex.Replace(s, @"\d", string.Empty);
    }

    /// <summary>
    /// Taps the button or toggle shown with this name, or a slider's track to the right (name+) or
    /// left (name-) of its handle, moving it a step; false when there is none such.
    /// </summary>
    public static bool Tap(string name)
    {
        var slider = name.Length > 1 ? Find(name.Substring(0, name.Length - 1)) as Slider : null;
        if (slider != null)
        {
            float step = slider.wholeNumbers ? 1 : (slider.maxValue - slider.minValue) / 10;
            slider.value += name.EndsWith("-") ? -step : name.EndsWith("+") ? step : 0;
            return true;
        }
        var widget = Find(name);
        var toggle = widget as Toggle;
        var button = widget as Button;
        if (toggle != null)
        {
            toggle.isOn = !toggle.isOn;
            return true;
        }
        if (button != null)
        {
            button.onClick.Invoke();
            return true;
        }
        return false;
    }

    /// <summary> The device's back key: it closes a service's screen in front, else the game gets it. </summary>
    public static void Back()
    {
        var platform = GooglePlayGames.PlayGamesPlatform.Instance;
        if (platform != null && platform.LeaderboardScreen != null)
        {
            platform.CloseLeaderboardUI();
        }
        else
        {
            EngineHost.PressKey(KeyCode.Escape);
        }
    }

    /// <summary>
    /// Types text into the input field shown with this name and ends the edit, as a phone keyboard's
    /// Done does; false when there is none such.
    /// </summary>
    public static bool Type(string name, string text)
    {
        var field = Find(name) as InputField;
        if (field == null)
        {
            return false;
        }
        field.text = text;
        field.onEndEdit.Invoke(field.text);
        return true;
    }

    // The widget shown with this name, or null.
    static Selectable Find(string name)
    {
        foreach (var panel in Panels())
        {
            foreach (var w in panel.Widgets)
            {
                if (string.Equals(w.Key, name, StringComparison.OrdinalIgnoreCase))
                {
                    return w.Value;
                }
            }
        }
        return null;
    }

    class Panel
    {
        public Component Root;
        public List<string> Texts = new List<string>();
        public List<Selectable> Found = new List<Selectable>();
        public List<KeyValuePair<string, Selectable>> Widgets = new List<KeyValuePair<string, Selectable>>();
    }

    // The panels in front; a name shown more than once (copies of a list item) gets #1, #2 ….
    static List<Panel> Panels()
    {
        var panels = new List<Panel>();
        var count = new Dictionary<string, int>();
        // A service's own screen (the Play Games leaderboard) covers the game's while it is open.
        var service = GooglePlayGames.PlayGamesPlatform.Instance?.LeaderboardScreen;
        foreach (var root in service != null ? new Component[] { service.transform } : Front())
        {
            if (root != null && root.gameObject.activeInHierarchy)
            {
                var panel = new Panel { Root = root };
                Walk(root.transform, panel.Texts, panel.Found);
                foreach (var w in panel.Found)
                {
                    int n;
                    count.TryGetValue(Base(w), out n);
                    count[Base(w)] = n + 1;
                }
                panels.Add(panel);
            }
        }
        var seen = new Dictionary<string, int>();
        foreach (var panel in panels)
        {
            foreach (var w in panel.Found)
            {
                int n;
                seen.TryGetValue(Base(w), out n);
                seen[Base(w)] = ++n;
                panel.Widgets.Add(new KeyValuePair<string, Selectable>(count[Base(w)] > 1 ? Base(w) + "#" + n : Base(w), w));
            }
        }
        return panels;
    }

    static string Base(Selectable w)
    {
        return w.name.Replace("(Clone)", string.Empty);
    }

    // The marks the game lights as images or objects, shown by name while lit.
    static readonly string[] Marks = { "Success", "Failed", "Unread" };

    // An active child named Block… covers its siblings, as a modal panel does. Texts are quoted.
    static void Walk(Transform t, List<string> texts, List<Selectable> widgets)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        var text = t.GetComponent<Text>();
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
        {
            texts.Add("\"" + text.text.Replace("\n", " / ") + "\"");
        }
        var image = t.GetComponent<Image>();
        if (Array.IndexOf(Marks, t.name) >= 0 && (image == null || image.enabled))
        {
            texts.Add("<" + t.name + ">");
        }
        var w = t.GetComponent<Selectable>();
        if (w != null && w.enabled && w.interactable && (w is Button || w is Toggle || w is Slider || w is InputField))
        {
            widgets.Add(w);
        }
        Transform block = null;
        for (int i = 0; i < t.childCount; i++)
        {
            var child = t.GetChild(i);
            if (child.name.StartsWith("Block") && child.gameObject.activeSelf)
            {
                block = child;
            }
        }
        for (int i = 0; i < t.childCount; i++)
        {
            if (block == null || t.GetChild(i) == block)
            {
                Walk(t.GetChild(i), texts, widgets);
            }
        }
    }
}
