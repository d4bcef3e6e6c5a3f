using System;
using UnityEngine;

/// <summary>A stage as its scene would hold it: `_MainController`, `MainCam`, the player under `Player_Move`.</summary>
public abstract class PlayWorld : World
{
    static readonly string[] Clips = { "Move;Straight", "Move;Left", "Move;Right", "Attack;Straight", "Attack;Left", "Attack;Right",
        "Damage;Straight", "Damage;Left", "Damage;Right", "Guard", "Guard;Straight", "Guard;Left", "Guard;Right",
        "Avoid;Straight", "Avoid;Left", "Avoid;Right", "Jump", "Die", "Turn;Left", "Turn;Right" };

    protected readonly Transform Prefabs;

    protected PlayWorld()
    {
        Prefabs = Obj("Prefabs").transform;
        Prefabs.gameObject.SetActive(false);
    }

    /// <summary>An object kept out of play, as a prefab is, to be cloned by the scripts.</summary>
    protected GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.parent = Prefabs;
        return go;
    }

    /// <summary>The controller with UIStage, OtherFunction, ScrollMap over three tiles 100 apart, and an empty ship track.</summary>
    protected static UIStage Controller(bool levelTwo = false)
    {
        Obj("MainCam").AddComponent<Camera>();
        UIStage hud = Hud(levelTwo);
        hud.gameObject.SetActive(false);
        ScrollMap map = hud.gameObject.AddComponent<ScrollMap>();
        Wire(map);
        map.MAP_SPD = 10;
        map.tileWidth = 100;
        map.tiles = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            map.tiles[i] = Obj("Tile" + i, map.terrain.transform).transform;
            map.tiles[i].position = Vector3.forward * (100 * i);
            SetMapTileDetail detail = map.tiles[i].gameObject.AddComponent<SetMapTileDetail>();
            detail.fence = new[] { Obj("LeftFence", map.tiles[i]), Obj("RightFence", map.tiles[i]) };
        }
        Wire(hud.gameObject.AddComponent<GenerateShipOnTrack>());
        hud.gameObject.SetActive(true);
        return hud;
    }

    protected static Joystick Stick()
    {
        return Make<Joystick>("Joystick", j => { j.GetComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 100); j.radius = 50; });
    }

    protected static void Touch(float x, float y, TouchPhase phase = TouchPhase.Moved)
    {
        Input.touches.Clear();
        Input.touches.Add(new Touch { fingerId = 0, position = new Vector2(x, y), tapCount = 1, phase = phase });
    }

    /// <summary>
    /// A player script on `Player_Move`, moving itself, with a Body child that holds the animation clips,
    /// a trigger collider and the listener that hands obstacle messages to the player.
    /// </summary>
    protected static T Player<T>(Action<T> setup = null) where T : Component
    {
        Joystick stick = Stick();
        StageTimer timer = Make<StageTimer>("Timer", t => t.alarm = 999);
        return Make<T>("Player_Move", player =>
        {
            GameObject body = Obj("Body", player.transform);
            Animation animation = body.AddComponent<Animation>();
            foreach (string clip in Clips) animation.AddClip(new AnimationClip { name = clip, length = 0.5f }, clip);
            body.AddComponent<BoxCollider>().isTrigger = true;
            body.AddComponent<TriggerEventListner>().actor = player.gameObject;
            foreach (var (field, value) in new (string, object)[] { ("joystick", stick), ("stage", timer), ("movObj", player.transform),
                ("rotObj", body.transform), ("Ani", player.gameObject.AddComponent<AnimationPlayer>()), ("shieldDur", 1f),
                ("MOVE_WIDTH", 4f), ("JUMP_HEIGHT", 3f), ("keboardSens", 0.3f), ("joystickSens", 0.3f) })
                player.GetType().GetField(field)?.SetValue(player, value);
            setup?.Invoke(player);
        });
    }

    protected static bool Playing(Component player, string clip)
    {
        return player.GetComponentInChildren<Animation>().IsPlaying(clip);
    }
}
