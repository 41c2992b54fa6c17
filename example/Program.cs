/*
 * Reads commands from standard input until it ends and drives the scene with them. The first word
 * picks a built-in command or names a scene object, whose public method is then called by
 * reflection with the other words converted to its parameter types. Each input line is echoed
 * before its output, and an exception becomes one error line without stopping the loop.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the scene, steps the frame loop and turns typed lines into taps,
/// animation events and collisions. One command a line on standard input; see the README.
/// </summary>
public static class Program
{
    /// <summary>
    /// IncludeFields lets JSON read and write the public fields that the game's classes use instead
    /// of properties; the relaxed encoder leaves non-ASCII text such as Cyrillic unescaped in the
    /// output.
    /// </summary>
    static JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            // A size such as 800x600 is split at the x; this runs outside the try below, so a
            // malformed size ends the program with an exception.
            string[] size = args[0].Split('x');
            Screen.SetResolution(int.Parse(size[0]), int.Parse(size[1]), false);
        }
        foreach (FieldInfo f in typeof(MyEventsNames).GetFields())
        {
            string eventName = (string)f.GetValue(null);
            // eventName is declared inside the loop, so each lambda keeps its own name.
            EventManager.StartListening(eventName, value => Console.WriteLine("event " + eventName + " " + value));
        }
        Scene.build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try
            {
                run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // An exception thrown inside a method called through MethodInfo.Invoke arrives
                // wrapped, so the inner one is printed to show the method's own message.
                Exception shown = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine("error: " + shown.Message);
            }
        }
        PlayerPrefs.Save();
    }

    static void run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // Game time advances in fixed 0.1 s steps, rounded to the nearest count: wait 2.5
                // runs 25 steps, and wait 0.04 runs none.
                int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / 0.1f);
                for (int i = 0; i < frames; i++) EngineLoop.Step(0.1f);
                break;
            case "spawn":
                GameObject spawned = UnityEngine.Object.Instantiate(Scene.prefabs[words[1]]);
                spawned.name = words[2];
                EngineLoop.Step(0);
                break;
            case "hit":
                find(words[1]).SendMessage("OnCollisionEnter", new Collision(find(words[2])));
                break;
            case "show":
                show(find(words[1]));
                break;
            case "load":
                EngineLoop.UnloadScene();
                Scene.build();
                break;
            default:
                // Any other first word names an object, e.g. PlayFabManager addCoins 10.
                call(find(words[0]), words[1], words.Skip(2).ToArray());
                break;
        }
    }

    static GameObject find(string name)
    {
        // With duplicate names, the first object in SceneObjects order wins.
        return EngineLoop.SceneObjects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("unknown object " + name);
    }

    static void call(GameObject go, string method, string[] args)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            foreach (MethodInfo m in c.GetType().GetMethods().Where(m => m.Name == method && !m.IsGenericMethodDefinition))
            {
                ParameterInfo[] ps = m.GetParameters();
                // Overloads are tried component by component, and the first whose arity fits is
                // used: for f(int a, int b = 2), one or two words fit.
                if (args.Length > ps.Length || args.Length < ps.Count(p => !p.HasDefaultValue)) continue;
                object[] values = ps.Select((p, i) => i < args.Length ? convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
                object result = m.Invoke(c, values);
                if (m.ReturnType != typeof(void)) Console.WriteLine(format(result));
                return;
            }
        }
        throw new ArgumentException("unknown method " + method + " on " + go.name);
    }

    static object convert(string arg, Type type)
    {
        if (type == typeof(string)) return arg;
        if (type.IsPrimitive) return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        // Anything else is parsed as JSON, which must hold no spaces because the line was split on
        // them.
        return JsonSerializer.Deserialize(arg, type, json);
    }

    /// <summary>Prints whether the object is active and each component's public fields and properties.</summary>
    static void show(GameObject go)
    {
        // Members declared on these engine base classes are left out, so only the game's own
        // members are listed.
        Type[] bases = { typeof(UnityEngine.Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
        Console.WriteLine(go.name + (go.activeSelf ? " active" : " inactive"));
        foreach (Component c in go.GetComponents<Component>())
        {
            var members = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => (m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters().Length == 0) && !bases.Contains(m.DeclaringType))
                .Select(m => m.Name + " = " + format(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", members));
        }
    }

    /// <summary>Objects of the scene by name, texts quoted, lists and other classes as JSON.</summary>
    static string format(object value)
    {
        // Order matters: strings and dictionaries are matched before IEnumerable, which they also
        // implement.
        switch (value)
        {
            case null:
                return "null";
            case UnityEngine.Object o:
                // Uses the object's bool conversion, so an object that reports false prints as
                // null.
                return o ? o.name : "null";
            case string s:
                return JsonSerializer.Serialize(s, json);
            case IDictionary d:
                return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + format(d[k]))) + "}";
            case IEnumerable e:
                return "[" + string.Join(", ", e.Cast<object>().Select(format)) + "]";
            case Vector3 _:
            case IConvertible _:
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            default:
                return JsonSerializer.Serialize(value, json);
        }
    }
}
