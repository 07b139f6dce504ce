using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. Builds scene 0, runs frames and reads one command a line.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Launcher.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Launcher.Execute(line)) break;
        return 0;
    }
}

public static class Launcher
{
    /// <summary>Resets the engine, registers the scenes and prefabs and loads scene 0.</summary>
    public static void Boot()
    {
        EngineLoop.Reset();
        Scenes.Register();
        EngineLoop.LoadScene("0");
        EngineLoop.Frame();
    }

    /// <summary>Runs one command; false on quit.</summary>
    public static bool Execute(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            case "quit": return false;
            case "wait": EngineLoop.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            case "touch": EasyTouch.RaiseTouchStart(); EngineLoop.Frame(); break;
            case "release": EasyTouch.RaiseTouchUp(); EngineLoop.Frame(); break;
            case "swipe":
                EasyTouch.RaiseTouchStart();
                EasyTouch.RaiseSwipe((EasyTouch.SwipeType)Enum.Parse(typeof(EasyTouch.SwipeType), w[1]));
                EasyTouch.RaiseTouchUp();
                EngineLoop.Frame();
                break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); EngineLoop.Frame(); break;
            case "click": Send(w[1], "OnClick", null); break;
            case "send": Send(w[1], w[2], w.Length > 3 ? w[3] : null); break;
            default: Console.WriteLine("Unknown command: " + w[0]); break;
        }
        return true;
    }

    /// <summary>The active object of that name, or null.</summary>
    public static GameObject Find(string name)
    {
        foreach (Transform t in EngineLoop.Live<Transform>())
            if (t.gameObject.name == name && t.gameObject.activeInHierarchy) return t.gameObject;
        return null;
    }

    /// <summary>Sends a message, or sets a property of one of the object's components, as an Inspector-wired button does.</summary>
    public static void Send(string name, string member, string arg)
    {
        GameObject go = Find(name);
        if (go == null) { Console.WriteLine("No active object " + name); return; }
        object value = Parse(arg);
        foreach (Component c in go.GetComponents<Component>())
        {
            PropertyInfo p = c.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
            if (p == null || !p.CanWrite) continue;
            p.SetValue(c, Convert.ChangeType(value, p.PropertyType, CultureInfo.InvariantCulture));
            EngineLoop.Frame();
            return;
        }
        go.SendMessage(member, value);
        EngineLoop.Frame();
    }

    static object Parse(string arg)
    {
        if (arg == null) return null;
        if (arg == "true" || arg == "false") return arg == "true";
        if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
        if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return arg;
    }

    /// <summary>Prints the name and text of every active UILabel: the screen, in words.</summary>
    public static void Show()
    {
        foreach (UILabel l in EngineLoop.Live<UILabel>())
            Console.WriteLine(l.gameObject.name + ": " + l.text);
    }
}
