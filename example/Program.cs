// The start: plays Unity's part for the game's scripts. It registers the game's scenes, loads
// the first and runs one frame for each line that the player types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Load(args.Length > 0 ? args[0] : "Menu");
        Play(Console.In);
    }

    /// <summary>
    /// Starts the engine afresh, with the scenes of the build's list, and loads the named one.
    /// </summary>
    public static void Load(string scene)
    {
        Engine.Reset();
        Engine.Scenes["Menu"] = Scenes.Menu;
        Engine.Scenes["MainGame"] = Scenes.MainGame;
        Engine.Scenes["HueCube"] = Scenes.HueCube;
        SceneManager.LoadScene(scene);
        Engine.LoadNext();
    }

    /// <summary>
    /// Runs a frame for each line, until the input ends or the game quits. A line lists what the
    /// player does in that frame, comma-separated: a key held, Axis=value, click NAME, select
    /// NAME, show.
    /// </summary>
    public static void Play(TextReader input)
    {
        string line;
        while (!Engine.Quitting && (line = input.ReadLine()) != null)
        {
            var keys = new HashSet<KeyCode>();
            var axes = new Dictionary<string, float>();
            var clicks = new List<string>();
            GameObject selected = null;
            bool show = false;
            foreach (string part in line.Split(',').Select(p => p.Trim()))
            {
                string[] axis = part.Split('=');
                if (axis.Length == 2 && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                    axes[axis[0].Trim()] = value;
                else if (part.StartsWith("click "))
                    clicks.Add(part.Substring(6));
                else if (part.StartsWith("select "))
                    selected = GameObject.Find(part.Substring(7));
                else if (part == "show")
                    show = true;
                else if (Enum.TryParse(part, out KeyCode key))
                    keys.Add(key);
            }
            Engine.Step(keys, axes, () => clicks.ForEach(Click), selected);
            if (show)
                Engine.Show();
        }
    }

    // Clicks the button of the named object, if it lies on the 960 x 560 screen.
    static void Click(string name)
    {
        GameObject button = GameObject.Find(name);
        Vector3 p = button ? button.transform.position : new Vector3(-1, -1, 0);
        if (p.x >= 0 && p.x <= 960 && p.y >= 0 && p.y <= 560)
            button.GetComponent<Button>()?.onClick.Invoke();
    }
}
