// The engine's part: builds the named scene, runs its first frame, then takes one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Start(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while ((line = Console.ReadLine()) != null) {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Commands.Do(line);
        }
    }
}

public static class Commands
{
    /// <summary>
    /// Runs one command; each but show and wait then runs a frame, as the engine goes on between inputs.
    /// </summary>
    public static void Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        GameObject Get(int i) => Scenes.Find(w[i]) ?? throw new ArgumentException("No object '" + w[i] + "'");
        try {
            switch (w[0]) {
                case "click":
                    var go = Get(1);
                    if (!Mouse(go, "OnMouseDown")) return;
                    Engine.Frame();
                    Engine.Hit(go, "OnMouseUp");
                    break;
                case "down": Mouse(Get(1), "OnMouseDown"); break;
                case "up": Mouse(Get(1), "OnMouseUp"); break;
                case "drop": Mouse(Get(2), "OnTriggerEnter2D", Get(1).GetComponent<Collider2D>()); break;
                case "call": Get(1).SendMessage(w[2], w.Length > 3 ? w[3] : null); break;
                case "set": Set(Get(1), w[2], w[3]); break;
                case "axis": Engine.axis = float.Parse(w[1], CultureInfo.InvariantCulture); break;
                case "wait":
                    for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Time.deltaTime); i > 0; i--) Engine.Frame();
                    return;
                case "show": Show(Get(1)); return;
                default: Console.WriteLine("Unknown command '" + w[0] + "'"); return;
            }
            Engine.Frame();
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is InvalidCastException) {
            Console.WriteLine(e.Message);
        }
    }

    static bool Mouse(GameObject go, string message, object value = null)
    {
        if (Engine.Hit(go, message, value)) return true;
        Console.WriteLine(go.name + " cannot be reached: inactive, or no enabled collider");
        return false;
    }

    /// <summary>The Inspector: a serialized field of one of the object's components.</summary>
    static void Set(GameObject go, string field, string value)
    {
        var c = go.GetComponents<Component>().FirstOrDefault(k => Scenes.Field(k, field) != null)
            ?? throw new ArgumentException(go.name + " has no field '" + field + "'");
        var f = Scenes.Field(c, field);
        f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value) : Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
    }

    static void Show(GameObject go)
    {
        var sr = go.GetComponent<SpriteRenderer>();
        var col = go.GetComponent<Collider2D>();
        var audio = go.GetComponent<AudioSource>();
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1}{2}, position {3}, z {4:0.##}, scale {5}{6}{7}",
            go.name, go.activeSelf ? "active" : "inactive",
            sr ? ", sprite " + (sr.sprite ? sr.sprite.name : "none") + ", alpha " + sr.color.a.ToString("0.##", CultureInfo.InvariantCulture) : "",
            go.transform.position, go.transform.localEulerAngles.z, go.transform.localScale,
            col ? ", collider " + (col.enabled ? "on" : "off") : "",
            audio ? ", volume " + audio.volume.ToString(CultureInfo.InvariantCulture) : ""));
    }
}
