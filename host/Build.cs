using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the editor does when a scene or prefab is made: objects, components, buttons wired to
/// handlers, and blank art and widgets for the fields nobody set by hand.
/// </summary>
public static class B
{
    public static GameObject Go(string name, Component parent = null)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        var c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }

    /// <summary> A child object named name with a component T. </summary>
    public static T Make<T>(string name, Component parent) where T : Component
    {
        return Add<T>(Go(name, parent));
    }

    public static GameObject Hidden(string name, Component parent)
    {
        var go = Go(name, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary> A button named after what it does, with its listeners and its click sound. </summary>
    public static Button Btn(string name, Component parent, params UnityAction[] onClick)
    {
        var button = Make<Button>(name, parent);
        button.gameObject.AddComponent<ButtonSound>();
        return On(button, onClick);
    }

    public static Button On(Button button, params UnityAction[] onClick)
    {
        foreach (var a in onClick)
        {
            button.onClick.AddListener(a);
        }
        return button;
    }

    /// <summary> A GameObject field that is a button in the scene. </summary>
    public static GameObject BtnGo(string name, Component parent, params UnityAction[] onClick)
    {
        return Btn(name, parent, onClick).gameObject;
    }

    public static Text Label(string name, Component parent)
    {
        return Make<Text>(name, parent);
    }

    /// <summary> A prefab asset: outside the scenes, copied by Instantiate. </summary>
    public static GameObject Prefab(string name)
    {
        return EngineHost.NewPrefab(name);
    }

    public static Sprite Sprite()
    {
        return UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
    }

    static System.Collections.Generic.HashSet<Transform> _Kept;

    /// <summary> Marks the start of a scene's build: what lives now was kept from before. </summary>
    public static void BeginScene()
    {
        _Kept = new System.Collections.Generic.HashSet<Transform>(UnityEngine.Object.FindObjectsOfType<Transform>());
    }

    /// <summary> Fills the placeholders of every object the scene's build made. </summary>
    public static void EndScene()
    {
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.parent == null && !_Kept.Contains(t))
            {
                Fill(t.gameObject);
            }
        }
    }

    /// <summary>
    /// Gives every still-null public field of a widget or art type (and of the components under
    /// root) a blank placeholder: a child object named after the field for widgets, a blank asset
    /// for art. Strings become empty and serializable classes are made, as Unity's loader does.
    /// </summary>
    public static void Fill(GameObject root)
    {
        foreach (var c in root.GetComponentsInChildren<MonoBehaviour>(true))
        {
            var ns = c.GetType().Namespace ?? "";
            if (!ns.StartsWith("UnityEngine"))
            {
                Fill(c);
            }
        }
    }

    static void Fill(MonoBehaviour c)
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var t = f.FieldType;
            var v = f.GetValue(c);
            if (v is UnityEngine.Object o ? o != null : v != null)
            {
                continue;
            }
            if (t == typeof(string))
            {
                f.SetValue(c, string.Empty);
            }
            else if (t == typeof(GameObject))
            {
                f.SetValue(c, Go(f.Name, c));
            }
            else if (Widget(t))
            {
                f.SetValue(c, Go(f.Name, c).AddComponent(t == typeof(Graphic) ? typeof(Image) : t));
            }
            else if (t.IsArray && Art(t.GetElementType()))
            {
                var a = Array.CreateInstance(t.GetElementType(), 1);
                a.SetValue(Blank(t.GetElementType()), 0);
                f.SetValue(c, a);
            }
            else if (t.IsArray)
            {
                f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
            }
            else if (Art(t))
            {
                f.SetValue(c, Blank(t));
            }
            else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                f.SetValue(c, Activator.CreateInstance(t));
            }
        }
    }

    static bool Widget(Type t)
    {
        return typeof(Component).IsAssignableFrom(t) && (t.Namespace ?? "").StartsWith("UnityEngine")
            && t != typeof(Camera) && (!t.IsAbstract || t == typeof(Graphic));
    }

    static bool Art(Type t)
    {
        return t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Material) || typeof(Texture).IsAssignableFrom(t);
    }

    static UnityEngine.Object Blank(Type t)
    {
        if (t == typeof(Sprite))
        {
            return Sprite();
        }
        if (t == typeof(AudioClip))
        {
            return AudioClip.Create("Blank", 0, 1, 44100, false);
        }
        if (t == typeof(Material))
        {
            return new Material((Shader)null);
        }
        return new Texture2D(1, 1);
    }
}
