using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine world, builds what its scene would hold and steps frames,
/// as the engine would host the scripts.
/// </summary>
public abstract class World
{
    protected World()
    {
        Engine.Reset();
        Debug.echo = false;
        Screen.SetResolution(1280, 720, true);
    }

    /// <summary>Runs the given number of frames of the given length (one fixed step each by default).</summary>
    protected static void Frames(int count, float seconds = Engine.FixedStep)
    {
        for (int i = 0; i < count; i++) Engine.Frame(seconds);
    }

    protected static void Seconds(float seconds, float frame = 0.05f)
    {
        Frames(Mathf.RoundToInt(seconds / frame), frame);
    }

    /// <summary>An object with the component, its fields set before Awake as a scene would have them.</summary>
    protected static T Make<T>(string name, Action<T> setup = null, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.SetActive(false);
        T component = go.AddComponent<T>();
        setup?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    protected static GameObject Obj(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    /// <summary>Calls a script's own method by name, as the engine or a UI event would.</summary>
    protected static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
    }

    protected static bool Logged(string text)
    {
        return Debug.lines.Exists(line => line.Contains(text));
    }
}
