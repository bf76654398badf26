// The start: does the engine's part and a player's fingers. It builds the scenes (Scenes.cs),
// starts with the menu and runs one typed command a line until Application.Quit or the end of
// input; README.md lists the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Menu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                case "frames":
                    float seconds = w.Length > 2 ? float.Parse(w[2], CultureInfo.InvariantCulture) : 1f / 60;
                    for (int i = int.Parse(w[1]); i > 0 && !Engine.quit; i--) Engine.Frame(seconds);
                    break;
                case "key": Engine.keys.Add(Enum.Parse<KeyCode>(w[1], true)); break;
                case "button": Engine.buttons.Add(w[1]); break;
                case "hit": Engine.Touch(Find(w[1]), Find(w[2])); break;
                case "scene": Engine.LoadScene(w[1]); break;
                case "show":
                    foreach (var root in Engine.objects.Where(g => g.transform.parent == null).ToList()) Show(root.transform, "");
                    break;
                default: Call(Find(w[0]), w[1], w.Skip(2).ToArray()); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("? " + (e.InnerException ?? e).Message);
        }
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>Calls a public method of one of the object's scripts, as a UI button or an animation
    /// event does, and prints what it returns.</summary>
    static void Call(GameObject go, string method, string[] args)
    {
        foreach (var c in go.components)
        {
            MethodInfo m = c.GetType().GetMethod(method);
            if (m == null) continue;
            object result = m.Invoke(c, m.GetParameters().Select((p, i) => i < args.Length ? Arg(args[i], p.ParameterType) : null).ToArray());
            if (m.ReturnType != typeof(void)) Console.WriteLine(result);
            return;
        }
        throw new ArgumentException(go.name + " has no method " + method);
    }

    /// <summary>An event's argument: a number or a text, or a value made from it (a Product from its
    /// id, a Vector2 from "x,y").</summary>
    static object Arg(string text, Type type)
    {
        if (type.IsPrimitive || type == typeof(string)) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        if (type.GetConstructor(new[] { typeof(string) }) is ConstructorInfo fromText) return fromText.Invoke(new object[] { text });
        return Activator.CreateInstance(type, text.Split(',').Select(p => (object)float.Parse(p, CultureInfo.InvariantCulture)).ToArray());
    }

    static void Show(Transform t, string indent)
    {
        GameObject go = t.gameObject;
        if (!go.activeSelf) return;
        string line = indent + go.name;
        foreach (var c in go.components)
        {
            if (c is Text text) line += " text \"" + text.text + "\"";
            if (c is Slider bar) line += " bar " + bar.value + "/" + bar.maxValue;
            if (c is Image image) line += " sprite " + (image.sprite ? image.sprite.name : "none") + " colour " + image.color;
            if (c is MeshRenderer r) line += " material " + r.material.name + " colour " + r.material.color;
            if (c is Animator a) line += " animator " + string.Join(",", a.bools.Select(p => p.Key + "=" + p.Value));
            if (c is ParticleSystem { isPlaying: true } || c is AudioSource { isPlaying: true }) line += " playing " + c.GetType().Name;
        }
        Console.WriteLine(line + " at " + t.position + " rot " + t.rotation.eulerAngles);
        foreach (var child in t.children) Show(child, indent + "  ");
    }
}
