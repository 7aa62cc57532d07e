// Stand-in for the Unity player (the host program): builds the first scene from the asset table, runs the
// frame loop in real time and takes commands on standard input:
//   click PATH | type PATH TEXT | key KEYNAME | wait SECONDS | show [PATH] | load SCENE | quit
// `key Return` presses the key for one frame; the selected input field takes Return as the end of editing.
// PATH starts with a root object's name: "LoginScene/btnLogin"; NAME#N is the N-th of same-named siblings.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static readonly BlockingCollection<string> commands = new BlockingCollection<string>();

    static int Main(string[] args)
    {
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            commands.Add("quit");
        }) { IsBackground = true };
        reader.Start();

        SceneManager.LoadScene(0);
        while (true)
        {
            string line;
            if (commands.TryTake(out line, 0))
            {
                if (!Run(line.Trim())) break;
            }
            else Frames(1);
            if (Application.QuitRequested) break;
        }
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>Runs frames at the simulated rate, paced to real time (network replies arrive meanwhile).</summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Stopwatch sw = Stopwatch.StartNew();
            EngineLoop.RunFrame();
            int left = (int)(EngineLoop.FrameTime * 1000) - (int)sw.ElapsedMilliseconds;
            if (left > 0) Thread.Sleep(left);
        }
    }

    static bool Run(string line)
    {
        if (line.Length == 0 || line.StartsWith("#")) return true;
        string[] parts = line.Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        Console.WriteLine("> " + line);
        switch (parts[0])
        {
            case "quit": return false;
            case "wait": Frames((int)Math.Ceiling(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / EngineLoop.FrameTime)); break;
            case "load": SceneManager.LoadScene(arg); Frames(1); break;
            case "show": Show(arg); break;
            case "click": Click(arg); Frames(1); break;
            case "type":
                {
                    int space = arg.IndexOf(' ');
                    string path = space < 0 ? arg : arg.Substring(0, space);
                    Type(path, space < 0 ? "" : arg.Substring(space + 1));
                    Frames(1);
                    break;
                }
            case "key":
                {
                    KeyCode key;
                    if (!Enum.TryParse(arg, true, out key)) { Console.WriteLine("unknown key: " + arg); break; }
                    Input.PressKey(key);
                    Frames(1);
                    break;
                }
            default: Console.WriteLine("unknown command: " + parts[0]); break;
        }
        return true;
    }

    /// <summary>PATH segments are object names; NAME#N picks the N-th (from 0) of several siblings so named.</summary>
    static GameObject Resolve(string path)
    {
        Transform found = null;
        List<Transform> level = new List<Transform>();
        foreach (GameObject root in Hierarchy.Roots()) if (root) level.Add(root.transform);
        foreach (string seg in path.Split('/'))
        {
            int hash = seg.LastIndexOf('#'), index = 0;
            string name = seg;
            if (hash > 0 && int.TryParse(seg.Substring(hash + 1), out index)) name = seg.Substring(0, hash); else index = 0;
            found = level.FindAll(t => t.name == name).ElementAtOrDefault(index);
            if (found == null) { Console.WriteLine("not found: " + path); return null; }
            level.Clear();
            for (int i = 0; i < found.childCount; i++) level.Add(found.GetChild(i));
        }
        return found.gameObject;
    }

    static T Handler<T>(GameObject go) where T : class
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T h = t.gameObject.ExistingComponent<T>();
            if (h != null) return h;
        }
        return null;
    }

    static void Click(string path)
    {
        GameObject go = Resolve(path);
        if (go == null) return;
        if (!go.activeInHierarchy) { Console.WriteLine("inactive: " + path); return; }
        PointerEventData data = new PointerEventData();
        try
        {
            // Pointer events go straight to the resolved object or its nearest parent that handles
            // them. Unlike Unity's EventSystem, no raycast decides what is hit, so an object
            // covered by another object still gets the click.
            IPointerDownHandler down = Handler<IPointerDownHandler>(go);
            if (down != null) down.OnPointerDown(data);
            IPointerUpHandler up = Handler<IPointerUpHandler>(go);
            if (up != null) up.OnPointerUp(data);
            IPointerClickHandler click = Handler<IPointerClickHandler>(go);
            if (click != null) click.OnPointerClick(data);
            else if (down == null && up == null) Console.WriteLine("nothing to click: " + path);
        }
        catch (Exception e) { Debug.LogError(e); }
    }

    static void Type(string path, string text)
    {
        GameObject go = Resolve(path);
        InputField field = go == null ? null : go.ExistingComponent<InputField>();
        if (field == null) { Console.WriteLine("no input field: " + path); return; }
        try
        {
            field.Select();
            if (!field.readOnly) field.text = text;
            field.DeactivateInputField();
        }
        catch (Exception e) { Debug.LogError(e); }
    }

    static void Show(string path)
    {
        StringBuilder sb = new StringBuilder();
        if (path.Length == 0)
        {
            foreach (GameObject root in Hierarchy.Roots()) Describe(root.transform, root.name, sb);
        }
        else
        {
            GameObject go = Resolve(path);
            if (go != null) Describe(go.transform, path, sb);
        }
        Console.Write(sb.ToString());
    }

    /// <summary>Prints the active objects under t with their texts, images, toggles and inputs.</summary>
    static void Describe(Transform t, string path, StringBuilder sb)
    {
        if (!t || !t.gameObject.activeInHierarchy) return;
        List<string> facts = new List<string>();
        Text text = t.gameObject.ExistingComponent<Text>();
        if (text != null && !string.IsNullOrEmpty(text.text)) facts.Add("text=\"" + text.text + "\"");
        InputField input = t.gameObject.ExistingComponent<InputField>();
        if (input != null) facts.Add("input=\"" + input.text + "\"");
        Image image = t.gameObject.ExistingComponent<Image>();
        if (image != null && image.sprite != null) facts.Add("image=" + image.sprite.name);
        Toggle toggle = t.gameObject.ExistingComponent<Toggle>();
        if (toggle != null) facts.Add("toggle=" + (toggle.isOn ? "on" : "off"));
        Button button = t.gameObject.ExistingComponent<Button>();
        if (button != null) facts.Add("button" + (button.interactable ? "" : "(off)"));
        sb.Append(path).Append(facts.Count > 0 ? "  " + string.Join(" ", facts) : "").Append('\n');
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            Describe(child, path + "/" + child.name, sb);
        }
    }
}
