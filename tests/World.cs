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
        foreach (FieldInfo f in typeof(Everyplay).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            if (!f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        Everyplay.SharedInstance.metadata.Clear();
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
        Wire(component);
        setup?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    /// <summary>
    /// Fills the empty public fields (and array slots) that hold an object, a transform, an engine
    /// component or a widget with a new object named after the field. Scripts are left for the test to place.
    /// </summary>
    protected static void Wire(Component target)
    {
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType.IsArray && f.GetValue(target) is Array slots)
            {
                for (int i = 0; i < slots.Length; i++)
                    if (slots.GetValue(i) == null) slots.SetValue(New(f.FieldType.GetElementType(), f.Name + i), i);
            }
            else if (f.GetValue(target) == null) f.SetValue(target, New(f.FieldType, f.Name));
        }
    }

    static object New(Type type, string name)
    {
        if (type == typeof(GameObject)) return Obj(name);
        if (type == typeof(Transform)) return Obj(name).transform;
        if (!type.IsSubclassOf(typeof(Component)) || type.Assembly == typeof(CaineController).Assembly) return null;
        return Obj(name).AddComponent(type);
    }

    /// <summary>The stage's `_MainController`: UIStage with its widgets and pause page, and OtherFunction.</summary>
    protected static UIStage Hud(bool levelTwo = false)
    {
        return Make<UIStage>("_MainController", hud =>
        {
            hud.isLevelTwo = levelTwo;
            hud.everyPlayRecord.AddComponent<UISprite>();
            hud.everyPlayRecording.AddComponent<UISprite>();
            Wire(hud.PausePage.AddComponent<SetPausePage>());
            hud.gameObject.AddComponent<OtherFunction>().bgm = hud.bgm;
        });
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
