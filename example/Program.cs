using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. Loads the scene, then reads typed lines from standard input
/// until its end and runs frames of 1/60 s:
///   frames N               run N frames
///   tap                    the mouse button down for one frame, then up for one
///   drag X0 X1 N           hold the button and move from screen x X0 to X1 over N frames, then let go
///   send OBJECT METHOD [A] call METHOD on that active object's scripts, as a button's click or a
///                          clip's event does (OBJECT is a name or a path such as GameOver/Back)
///   screen                 print the active objects, the renderer's stand-in
/// Blank lines and lines starting with # are skipped.
/// </summary>
public static class Program
{
    const float FrameTime = 1f / 60f;

    public static void Main()
    {
        Scene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            Run(words);
        }
    }

    public static void Run(string[] words)
    {
        var centre = new Vector3(Screen.width / 2f, Screen.height / 2f);
        switch (words[0])
        {
            case "frames":
                for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame(FrameTime);
                break;
            case "tap":
                Input.SetMouse(true, centre);
                Engine.Frame(FrameTime);
                Input.SetMouse(false, centre);
                Engine.Frame(FrameTime);
                break;
            case "drag":
                float x0 = float.Parse(words[1]), x1 = float.Parse(words[2]);
                int n = int.Parse(words[3]);
                for (int i = 0; i <= n; i++)
                {
                    Input.SetMouse(true, new Vector3(x0 + (x1 - x0) * i / n, centre.y));
                    Engine.Frame(FrameTime);
                }
                Input.SetMouse(false, centre);
                Engine.Frame(FrameTime);
                break;
            case "send":
                Send(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                break;
            case "screen":
                PrintScreen();
                break;
            default:
                Console.WriteLine("unknown line: " + words[0]);
                break;
        }
    }

    /// <summary>A click reaches only an active object whose image is shown and whose button is
    /// interactable.</summary>
    static void Send(string path, string method, string arg)
    {
        var go = GameObject.Find(path);
        if (go == null) { Console.WriteLine("no active object " + path); return; }
        if (go.GetComponent<Image>()?.enabled == false || go.GetComponent<Button>()?.interactable == false)
        {
            Console.WriteLine(path + " can't be clicked now");
            return;
        }
        bool found = false;
        foreach (var script in go.GetComponents<MonoBehaviour>())
        {
            var m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) continue;
            found = true;
            var p = m.GetParameters();
            object[] args = p.Length == 0 ? null
                : p[0].ParameterType == typeof(string) ? new object[] { arg }
                : new object[] { GameObject.Find(arg)?.GetComponents<Component>().FirstOrDefault(c => p[0].ParameterType.IsInstanceOfType(c)) };
            if (p.Length > 0 && p[0].ParameterType != typeof(string) && args[0] == null) { Console.WriteLine("no active object " + arg + " with a " + p[0].ParameterType.Name); return; }
            Engine.Invoke(script, m, args);
        }
        if (!found) Console.WriteLine(path + " has no method " + method);
    }

    /// <summary>Each active object with its place, sprite, text, animation state and switched-off
    /// scripts.</summary>
    static void PrintScreen()
    {
        Console.WriteLine("time scale " + Time.timeScale);
        foreach (var go in Engine.AllActive())
        {
            var t = go.transform;
            var depth = Depth(go);
            var parts = new System.Collections.Generic.List<string> { new string(' ', depth * 2) + go.name };
            parts.Add("at " + (t is RectTransform r ? r.anchoredPosition.ToString() : t.position.ToString()));
            if (t.localScale.x != 1) parts.Add("scale " + t.localScale.x.ToString("0.##"));
            var sr = go.GetComponent<SpriteRenderer>();
            if (sr != null) parts.Add(sr.enabled ? ("sprite " + sr.sprite + Tint(sr.color)).Trim() : "hidden");
            var img = go.GetComponent<Image>();
            if (img != null) parts.Add(img.enabled ? ("image " + img.sprite + Tint(img.color)).Trim() : "image off");
            if (go.GetComponent<Button>()?.interactable == false) parts.Add("not interactable");
            var text = go.GetComponent<Text>();
            if (text != null) parts.Add("\"" + text.text + "\"");
            var anim = go.GetComponent<Animator>();
            if (anim?.state != null) parts.Add("playing " + anim.state);
            var off = go.GetComponents<MonoBehaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name).ToList();
            if (off.Count > 0) parts.Add("off: " + string.Join(", ", off));
            Console.WriteLine(string.Join("  ", parts));
        }
    }

    static string Tint(Color32 c) => c.r == 255 && c.g == 255 && c.b == 255 && c.a == 255 ? "" : " " + c;

    static int Depth(GameObject go)
    {
        int depth = 0;
        for (var p = go.transform.parent; p != null; p = p.parent) depth++;
        return depth;
    }
}
