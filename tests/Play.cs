using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a phone starts it: every static of the game, the stand-ins and the example
/// back to its start value, as in a new process, then the example's scene. Output is captured.
/// </summary>
public static class Play
{
    public static StringWriter output;

    /// <summary>
    /// The start values of the statics, read before any script runs; on a restart a mutable one is
    /// replaced by a new empty object of its type.
    /// </summary>
    static Dictionary<FieldInfo, object> starts;

    static Play()
    {
        starts = new[] { typeof(GameSettings), typeof(GameObject), typeof(Scene) }
            .SelectMany(k => k.Assembly.GetTypes())
            .Where(t => !t.IsDefined(typeof(CompilerGeneratedAttribute)) && !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
    }

    /// <summary>A first start, from empty PlayerPrefs; beforeBuild runs before the scene wakes.</summary>
    public static void fresh(int width = 1024, int height = 576, Action beforeBuild = null)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        restart(width, height, beforeBuild);
    }

    /// <summary>The app closed and started again: only what was saved in PlayerPrefs stays.</summary>
    public static void restart(int width = 1024, int height = 576, Action beforeBuild = null)
    {
        foreach (var start in starts)
        {
            object v = start.Value;
            bool shared = v == null || v is string || v is Delegate || v.GetType().IsValueType;
            start.Key.SetValue(null, shared ? v : Activator.CreateInstance(v.GetType(), true));
        }
        output = new StringWriter();
        Console.SetOut(output);
        Screen.SetResolution(width, height, false);
        beforeBuild?.Invoke();
        Scene.build();
    }

    public static void wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.1f); i++) EngineLoop.Step(0.1f);
    }

    public static GameObject find(string name)
    {
        return EngineLoop.SceneObjects.FirstOrDefault(o => o.name == name);
    }

    public static T get<T>(string name)
    {
        return find(name).GetComponent<T>();
    }

    public static string lastMessage()
    {
        return EngineLoop.SceneObjects.Last(o => o.name == "MsgMenu(Clone)").GetComponent<MsgMenu>().textMsg.text;
    }

    public static int intPar(string name)
    {
        return get<Animator>(name).GetInteger("intPar");
    }
}
