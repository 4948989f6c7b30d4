using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen and the touch: what the player sees now (the page, dialog or panel each scene says is
/// in front) with its visible texts and the names of its active, interactable buttons and toggles.
/// </summary>
public static class Display
{
    /// <summary> Set by each scene builder: the objects in front, the first one being the focus. </summary>
    public static Func<IEnumerable<Component>> Front = () => new Component[0];

    static string _Last;

    public static string Render()
    {
        var sb = new StringBuilder();
        var names = new Dictionary<string, int>();
        foreach (var root in Roots())
        {
            var texts = new List<string>();
            var widgets = new List<Selectable>();
            Walk(root.transform, texts, widgets);
            sb.Append('[').Append(root.name).Append(']');
            foreach (var t in texts)
            {
                sb.Append("  \"").Append(t.Replace("\n", " / ")).Append('"');
            }
            if (widgets.Count > 0)
            {
                sb.Append("\n   >");
                foreach (var w in widgets)
                {
                    sb.Append("  ").Append(Name(w, names));
                    var toggle = w as Toggle;
                    if (toggle != null)
                    {
                        sb.Append(toggle.isOn ? "[on]" : "[off]");
                    }
                }
            }
            sb.Append('\n');
        }
        return sb.ToString();
    }

    /// <summary> Prints the screen when it differs from what was printed last. </summary>
    public static void Show()
    {
        var s = Render();
        if (s != _Last)
        {
            Console.Write(s);
            _Last = s;
        }
    }

    /// <summary> Taps the button or toggle shown with this name; false when none is. </summary>
    public static bool Tap(string name)
    {
        var names = new Dictionary<string, int>();
        foreach (var root in Roots())
        {
            var widgets = new List<Selectable>();
            Walk(root.transform, new List<string>(), widgets);
            foreach (var w in widgets)
            {
                if (string.Equals(Name(w, names), name, StringComparison.OrdinalIgnoreCase))
                {
                    var toggle = w as Toggle;
                    if (toggle != null)
                    {
                        toggle.isOn = !toggle.isOn;
                    }
                    else
                    {
                        ((Button)w).onClick.Invoke();
                    }
                    return true;
                }
            }
        }
        return false;
    }

    static IEnumerable<Component> Roots()
    {
        foreach (var c in Front())
        {
            if (c != null && c.gameObject.activeInHierarchy)
            {
                yield return c;
            }
        }
    }

    // Several copies of one prefab get #1, #2 … in screen order.
    static string Name(Selectable w, Dictionary<string, int> seen)
    {
        var name = w.name.Replace("(Clone)", string.Empty);
        int n;
        seen.TryGetValue(name, out n);
        seen[name] = ++n;
        return n > 1 || w.name.EndsWith("(Clone)") ? name + "#" + n : name;
    }

    // An active child named Block… covers its siblings, as a modal panel does.
    static void Walk(Transform t, List<string> texts, List<Selectable> widgets)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        var text = t.GetComponent<Text>();
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
        {
            texts.Add(text.text);
        }
        var w = t.GetComponent<Selectable>();
        if (w != null && w.enabled && w.interactable && (w is Button || w is Toggle))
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
