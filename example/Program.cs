/*
 * Runs the stage headlessly. Main turns the command-line arguments into key codes, loads the level
 * and builds the controller and the player in code. It then holds each key down for one second's
 * worth of frames and prints a report after each key. BuildController and BuildPlayer each create
 * an inactive root, fill its components' fields and only then activate it. BuildPlayer looks up
 * the camera and the controller by name, so both must exist before it runs. Node is the only place
 * a GameObject is created, and templates are parented under the shared inactive prefabs node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the first stage as the engine would host it: loads "Stage02", builds what its scene holds
/// (blank placeholder art), then runs frames at the stage's frame rate, holding each key named on the
/// command line for one second, and prints the HUD and the log once a second.
/// </summary>
public static class Program
{
    /// <summary>
    /// Clip names registered on the player's body, each 0.5 s long; a name missing here makes
    /// Animation.Play log an error and return false.
    /// </summary>
    static readonly string[] Clips = { "Move;Straight", "Move;Left", "Move;Right", "Attack;Straight", "Attack;Left", "Attack;Right",
        "Damage;Straight", "Damage;Left", "Damage;Right", "Guard", "Guard;Straight", "Guard;Left", "Guard;Right",
        "Avoid;Straight", "Avoid;Left", "Avoid;Right", "Jump", "Die", "Turn;Left", "Turn;Right" };

    /// <summary>
    /// Set in Main before either builder runs, because Item and BuildPlayer parent their templates
    /// under it; while it is null they would land at the scene root.
    /// </summary>
    static Transform prefabs;

    public static int Main(string[] args)
    {
        KeyCode[] keys;
        // ToArray forces every parse inside the try; a lazy Select would throw later, outside the
        // catch. Parsing ignores case.
        try { keys = args.Select(a => (KeyCode)Enum.Parse(typeof(KeyCode), a, true)).ToArray(); }
        catch (ArgumentException)
        {
            // Any unknown name prints every KeyCode name and exits with code 2 before the level is
            // loaded.
            Console.WriteLine("Keys: " + string.Join(" ", Enum.GetNames(typeof(KeyCode))));
            return 2;
        }
        Debug.echo = false;
        Application.LoadLevel("Stage02");
        Engine.Frame(0);
        prefabs = Node("Prefabs", null).transform;
        // Deactivating the parent leaves every template under it inactive in the hierarchy.
        prefabs.gameObject.SetActive(false);
        // Created before BuildPlayer, which finds it by the name MainCam.
        Obj("MainCam").AddComponent<Camera>();
        UIStage hud = BuildController();
        CaineController player = BuildPlayer();
        // Seconds per frame: at a target of 60 this is about 0.0167 s, and 60 such frames make the
        // one second each key is held. A target of zero or below runs no frames for any key.
        float frame = 1f / Application.targetFrameRate;

        int second = 0;
        foreach (KeyCode key in keys)
        {
            Input.SetKey(key, true);
            // Stops early once another level is loaded, so no frame runs after Stage02 has been
            // left.
            for (int i = 0; i < Application.targetFrameRate && Application.loadedLevelName == "Stage02"; i++) Engine.Frame(frame);
            Input.SetKey(key, false);
            // Reported after every key, including the one during which the level changed.
            Report(++second, key, hud, player);
            // No further key is held once the stage is left; with no keys the loop is skipped and
            // only the final line prints.
            if (Application.loadedLevelName != "Stage02") break;
        }
        Console.WriteLine("Ended in level " + Application.loadedLevelName);
        return 0;
    }

    static void Report(int second, KeyCode key, UIStage hud, CaineController player)
    {
        Console.WriteLine("== second " + second + ", holding " + key + ": score " + hud.scorelbl.text +
            ", energy " + Mathf.RoundToInt(hud.energyBarNew.value * 100) + "%, shields left " + player.curShield);
        // GroupBy keeps the order in which lines first appeared; three identical lines print once,
        // followed by "  (x3)".
        foreach (IGrouping<string, string> line in Debug.lines.GroupBy(l => l))
            Console.WriteLine("   " + line.Key + (line.Count() > 1 ? "  (x" + line.Count() + ")" : ""));
        // Cleared so that each report shows only what was logged since the previous one.
        Debug.lines.Clear();
    }

    /// <summary>
    /// A null parent leaves the object at the scene root.
    /// </summary>
    static GameObject Node(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.parent = parent;
        return go;
    }

    static GameObject Obj(string name) { return Node(name, null); }

    static T Widget<T>(string name) where T : Component { return Obj(name).AddComponent<T>(); }

    /// <summary>
    /// Turns go into a trigger box of the given size, centred on its transform, and returns the
    /// same object so calls can be chained.
    /// </summary>
    static GameObject Box(GameObject go, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = true;
        return go;
    }

    /// <summary>
    /// An obstacle template: a unit trigger box under the prefabs node whose ObstacleController
    /// carries the given type.
    /// </summary>
    static GameObject Item(string name, ObstacleController.obstacletype type)
    {
        GameObject item = Box(Node(name, prefabs), Vector3.one);
        item.AddComponent<ObstacleController>().type = type;
        return item;
    }

    /// <summary>A vehicle prefab; a moving one drives off as soon as it is placed.</summary>
    static GameObject Vehicle(string name, float length, bool moving)
    {
        GameObject vehicle = Item(name, ObstacleController.obstacletype.crash);
        // Vehicles are 2×2 across and length deep along z: 3 for scooters, 6 for trucks.
        vehicle.GetComponent<BoxCollider>().size = new Vector3(2, 2, length);
        vehicle.AddComponent<MoveForward>().autoStart = moving;
        return vehicle;
    }

    /// <summary>`_MainController`: the HUD, music, the scrolling map, the spawners and the stage timer.</summary>
    static UIStage BuildController()
    {
        GameObject cp = Obj("_MainController");
        // Kept inactive until every field is filled; in Unity, Awake and OnEnable of components on
        // an inactive object wait until it is activated at the end.
        cp.SetActive(false);
        UIStage hud = cp.AddComponent<UIStage>();
        // Each name must be a public instance field of UIStage: GetField returns null for any
        // other name, and SetValue on null then throws. Each field gets a new root object of the
        // same name.
        foreach (string sign in new[] { "leftSign", "rightSign", "warningSign", "sBarSprNew", "sBarSprRedNew", "sBarSpr", "eBarSpr" })
            typeof(UIStage).GetField(sign).SetValue(hud, Widget<UISprite>(sign));
        foreach (string panel in new[] { "PauseBack", "PopPanel", "pauseMenu", "baseUIPanel", "topRPanel", "topLPanel", "bottomRPanel", "pauseUIPanel", "joystick" })
            typeof(UIStage).GetField(panel).SetValue(hud, Obj(panel));
        hud.everyPlayRecord = Widget<UISprite>("Record").gameObject;
        hud.everyPlayRecording = Widget<UISprite>("Recording").gameObject;
        hud.pre = Widget<UILabel>("Pre");
        hud.post = Widget<UILabel>("Post");
        hud.scorelbl = Widget<UILabel>("Score");
        hud.energyBarNew = Widget<UIProgressBar>("EnergyBar");
        hud.shieldBar = Widget<UIProgressBar>("ShieldBar");
        hud.energyBar = Widget<UIProgressBar>("OldEnergyBar");
        hud.PausePage = Obj("PausePage");
        hud.PausePage.AddComponent<SetPausePage>();
        hud.bgm = Widget<AudioSource>("Music");
        OtherFunction other = cp.AddComponent<OtherFunction>();
        other.bgm = hud.bgm;
        other.trashCan = Obj("Trash").transform;

        ScrollMap map = cp.AddComponent<ScrollMap>();
        map.terrain = Obj("Terrain");
        map.MAP_SPD = 30;
        map.tileWidth = 200;
        // Three tiles sit one tileWidth apart at z 0, 200 and 400. Each ends in a 50×1×1 trigger
        // at local (0, -20, 200), its far edge.
        map.tiles = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            map.tiles[i] = Node("Tile" + i, map.terrain.transform).transform;
            map.tiles[i].position = Vector3.forward * (200 * i);
            Box(Node("End", map.tiles[i]), new Vector3(50, 1, 1)).transform.localPosition = new Vector3(0, -20, 200);
        }
        // A trigger on the same x and y line as the End boxes, 50 units behind the origin;
        // TriggerMessage is given the controller and the method name ReturnTile.
        GameObject returner = Box(Obj("TileReturner"), new Vector3(50, 1, 1));
        returner.transform.position = new Vector3(0, -20, -50);
        TriggerMessage recycle = returner.AddComponent<TriggerMessage>();
        recycle.reciever = cp;
        recycle.method = "ReturnTile";

        Transform bucket = Node("Bucket", map.terrain.transform).transform;
        GameObject spawner = Node("Spawner", null);
        spawner.transform.position = Vector3.forward * 120;
        ObstacleGenerator vehicles = cp.AddComponent<ObstacleGenerator>();
        // Each slot holds one template; the broken variants match the moving ones in size but have
        // autoStart off.
        vehicles.smVehicle = new[] { Vehicle("Scooter", 3, true) };
        vehicles.sbVehicle = new[] { Vehicle("BrokenScooter", 3, false) };
        vehicles.lmVehicle = new[] { Vehicle("Truck", 6, true) };
        vehicles.lbVehicle = new[] { Vehicle("BrokenTruck", 6, false) };
        vehicles.pointItem = Item("Star", ObstacleController.obstacletype.point);
        vehicles.shieldItem = Item("ShieldItem", ObstacleController.obstacletype.shield);
        vehicles.fixedObsEff = Node("Fire", prefabs, typeof(ParticleSystem));
        vehicles.bucket = bucket;
        vehicles.delay = 0.7f;
        vehicles.lineDelay = 1.5f;
        // The controller is placed where the spawner is, 120 units ahead along z.
        cp.transform.position = spawner.transform.position;

        GenerateItemOnTrack items = cp.AddComponent<GenerateItemOnTrack>();
        // Both generators share the same shield template object.
        items.shieldItem = vehicles.shieldItem;
        items.hpItem = Item("HealthItem", ObstacleController.obstacletype.health);
        items.map = map.terrain.transform;
        items.width = 4;
        items.height = 2;
        items.durMin = 2;
        items.durMax = 4;

        StageTimer timer = cp.AddComponent<StageTimer>();
        timer.alarm = 90;
        timer.scenename = "2to3Bridge";
        timer.completePnl = Obj("Complete");
        timer.completePnl.SetActive(false);
        timer.fadeOut = Widget<UISprite>("FadeOut").gameObject;
        timer.lblmm = Widget<UILabel>("Minutes");
        timer.lblss = Widget<UILabel>("Seconds");
        cp.SetActive(true);
        return hud;
    }

    /// <summary>`Player_Move`: the runner, its animation, joystick, bullet and effects, and the body that meets obstacles.</summary>
    static CaineController BuildPlayer()
    {
        GameObject move = Obj("Player_Move");
        // Kept inactive until its fields are filled, as with the controller.
        move.SetActive(false);
        GameObject body = Box(Node("Body", move.transform), Vector3.one);
        Animation animation = body.AddComponent<Animation>();
        foreach (string clip in Clips) animation.AddClip(new AnimationClip { name = clip, length = 0.5f }, clip);
        // The listener sits on the object that holds the collider and points back at the root
        // Player_Move.
        body.AddComponent<TriggerEventListner>().actor = move;

        CaineController player = move.AddComponent<CaineController>();
        player.StageNum = 1;
        player.MOVE_WIDTH = 4;
        player.JUMP_HEIGHT = 3;
        player.movObj = move.transform;
        player.rotObj = body.transform;
        player.atkObj = Node("Muzzle", move.transform);
        player.atkObj.transform.localPosition = new Vector3(0, 0, 1);
        // The bullet template lives under the inactive prefabs node, with a 0.5 trigger box and a
        // MoveForward that starts at speed 80.
        player.bullet = Box(Node("Bullet", prefabs, typeof(ThisIsBullet)), Vector3.one * 0.5f);
        MoveForward flight = player.bullet.AddComponent<MoveForward>();
        flight.speed = 80;
        flight.autoStart = true;
        player.shieldEff = Node("ShieldEffect", move.transform);
        player.GuardEff = Node("GuardEffect", move.transform);
        player.getEff = Node("PickUpEffect", move.transform);
        player.shieldEff.SetActive(false);
        player.shieldDur = 2;
        player.warningAudioClip = new AudioClip { name = "warning" };
        player.itemAudioClip = new AudioClip { name = "item" };
        player.gunAudioClip = new AudioClip { name = "gun" };
        player.ShieldAudioClip = new AudioClip { name = "shield" };
        player.Ani = move.AddComponent<AnimationPlayer>();
        player.joystick = Widget<Joystick>("Joystick");
        // Found by name, so BuildController must run first; otherwise Find returns null and
        // calling GetComponent on it throws.
        player.stage = GameObject.Find("_MainController").GetComponent<StageTimer>();
        player.cam = GameObject.Find("MainCam").GetComponent<Camera>();
        move.SetActive(true);
        return player;
    }
}
