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
/// A fresh run of the console player for one test: the game's and the stand-ins' static state as
/// at a new start, PlayerPrefs in a file of the test's own, and what the player prints captured.
/// </summary>
public sealed class Session : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".txt");
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public Session(string scene, params (string key, object value)[] saved)
    {
        ResetStatics();
        Engine.Reset();
        Environment.SetEnvironmentVariable("FB_USER_NAME", null);
        Environment.SetEnvironmentVariable("FB_USER_GENDER", null);
        PlayerPrefs.Open(prefs);
        foreach (var (key, value) in saved)
        {
            if (value is int i)
                PlayerPrefs.SetInt(key, i);
            else
                PlayerPrefs.SetString(key, (string)value);
        }
        Console.SetOut(output);
        Player.Start(scene);
    }

    /// <summary>Runs player commands; returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands)
            Player.Run(command);
        return output.ToString().Substring(from);
    }

    public T Get<T>() where T : Component => (T)Player.Find(typeof(T));

    public static int Int(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);

    public static object Field(object target, string name) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

    public static void SetField(object target, string name, object value) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    public static object CallPrivate(object target, string name, params object[] args) =>
        target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);

    static Dictionary<FieldInfo, object> atStart;

    /// <summary>Every static field of the program back to its value at start, as read before the
    /// first test ran anything.</summary>
    static void ResetStatics()
    {
        if (atStart == null)
        {
            atStart = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(Player).Assembly.GetTypes())
                if (!type.IsGenericTypeDefinition && !type.IsDefined(typeof(CompilerGeneratedAttribute)))
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsLiteral && !field.IsInitOnly)
                            atStart[field] = field.GetValue(null);
        }
        foreach (var (field, value) in atStart)
            field.SetValue(null, value);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }
}
