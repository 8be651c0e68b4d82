// The start: loads MainMenu and plays the game from typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const float Frame = 0.02f;
    static string shownLevel;

    public static void Main()
    {
        Scenes.Register();
        Engine.Load("MainMenu");
        Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    static void Command(string[] words)
    {
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "call": Call(words[1], words.Skip(2).FirstOrDefault()); Step(); break;
            case "slide": GameObject.Find(words[1]).GetComponent<Slider>().value = Number(words[2]); break;
            case "click": Engine.Click(Number(words[1]), Number(words[2])); break;
            case "wait": Engine.Run(Number(words[1]), Frame); break;
            case "show": Show(); break;
            default: Console.WriteLine("commands: call Type.Method [arg], slide Name value, click x y, wait seconds, show"); break;
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>A loaded level gets its first frame at once, so its scripts have started.</summary>
    static void Step()
    {
        Engine.Step(Frame);
        if (Application.loadedLevelName != shownLevel) Engine.Step(Frame);
        Announce();
    }

    static void Announce()
    {
        if (Application.loadedLevelName != shownLevel) Console.WriteLine("loaded " + (shownLevel = Application.loadedLevelName));
    }

    /// <summary>Calls a public method on the active script of that type, as a UI button or hover event does.</summary>
    static void Call(string target, string arg)
    {
        string[] parts = target.Split('.');
        MonoBehaviour script = Engine.Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
            .FirstOrDefault(b => b.GetType().Name == parts[0]) ?? throw new Exception("no active " + parts[0]);
        var method = script.GetType().GetMethod(parts[1]) ?? throw new Exception("no method " + target);
        var parameters = method.GetParameters();
        object[] args = parameters.Length == 0 ? null : new[] { Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
        method.Invoke(script, args);
    }

    /// <summary>Prints the screen as text: panels, texts, sliders, buttons and live enemies.</summary>
    static void Show()
    {
        Console.WriteLine("level " + Application.loadedLevelName);
        foreach (GameObject g in Engine.Scene.Where(g => g.activeInHierarchy && !Hidden(g.transform)))
        {
            if (Scenes.Panels.Contains(g)) Console.WriteLine("panel " + g.name);
            if (g.GetComponent<Text>() is Text text) Console.WriteLine($"  text {g.name}: \"{text.text.Replace("\n", " ")}\" {Name(text.color)}");
            if (g.GetComponent<Slider>() is Slider slider) Console.WriteLine($"  slider {g.name}: {slider.value:0.##}/{slider.maxValue:0.##}");
            Button button = g.GetComponent<Button>();
            if (g.GetComponent<Image>() is Image image) Console.WriteLine($"  {(button ? "button" : "image")} {g.name}: {Name(image.color)}" + (!button ? "" : button.interactable ? " on" : " off"));
            if (g.tag == "Enemy" && g.GetComponents<MonoBehaviour>()[0] is MonoBehaviour enemy && (float)enemy.GetType().GetField("Health").GetValue(enemy) is float health && health > 0)
                Console.WriteLine($"enemy {g.transform.root.name} at {g.transform.position} health {health:0.#}");
        }
    }

    /// <summary>The scripts hide a label or button by shrinking it to near zero scale.</summary>
    static bool Hidden(Transform t) => t != null && (t.localScale.x < 0.1f || Hidden(t.parent));

    static string Name(Color c) =>
        c == Color.black ? "black" : c == Color.white ? "white" : c == Color.green ? "green" : c == Color.red ? "red" : c == Color.clear ? "clear" : c == Color.gray ? "gray"
        : $"rgba({c.r:0.00}, {c.g:0.00}, {c.b:0.00}, {c.a:0.00})";
}
