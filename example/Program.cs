// The example host: it plays the Unity player's part and no more. It reads one command a line from a
// file (see README.md) and drives the Unity stand-in's player loop and scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Host
{
    // 场景表: 每个场景的根物体和它们的组件
    private static readonly Dictionary<string, string[][]> scenes = new Dictionary<string, string[][]>
    {
        { "LoadScene", new[] { new[] { "GameLoadManager", "GameLoadManager" } } },
        { "MovieScene", new[] { new[] { "MovieManager", "MovieManager" } } },
        { "RoleScene", new[] { new[] { "RoleManager", "RoleManager" } } },
        { "MapScene", new[] { new[] { "MapPrefabPoolManager", "MapPrefabPoolManager" }, new[] { "MapManager", "MapManager" }, new[] { "MapTopInfo", "MapTopInfo" } } },
        { "GameScene", new[] { new[] { "GamePool", "SpawnPool" }, new[] { "GamePrefabPoolManager", "GamePrefabPoolManager" }, new[] { "MapPrefabPoolManager", "MapPrefabPoolManager" },
            new[] { "GameGUILayer" }, new[] { "GameLayer" }, new[] { "GameSceneManager", "GameSceneManager" } } },
        { "ResultScene", new[] { new[] { "ResultLoadManager", "ResultLoadManager" }, new[] { "MapPrefabPoolManager", "MapPrefabPoolManager" } } },
    };

    // 场景物体在编辑器里连好的引用: 组件, 字段, 场景里的物体
    private static readonly Dictionary<string, string[][]> links = new Dictionary<string, string[][]>
    {
        { "MapScene", new[] { new[] { "MapManager", "topObj", "MapTopInfo" } } },
        { "GameScene", new[] { new[] { "GameSceneManager", "cam", "Main Camera" } } },
    };

    // 预制体在编辑器里设好的: 路径, 标签, 挂好的脚本(代码不会去取的那些)或 "脚本.数组字段=长度"
    private static readonly string[][] prefabs =
    {
        new[] { "Prefab/ResidentPrefab/GameButtons", null, "GameButtonController.countDowns=4", "GameButtonController.skill_masks=4" },
        new[] { "Prefab/ControlPrefab/NPCPrefab", "NPC" },
        new[] { "Prefab/ControlPrefab/BOSSPrefab", "BOSS" },
        new[] { "Prefab/Pool/GameGuide", null, "GameGuide" },
        new[] { "Prefab/ResidentPrefab/Combo", null, "ComboController" },
        new[] { "Prefab/GoNextWave", null, "GoNextWaveTip" },
        new[] { "Prefab/Pool/ShanBiPre", null, "ShanbiController" },
        new[] { "Prefab/Pool/GamePefect", null, "GamePefect" },
        new[] { "Prefab/ViewPrefab/ResultManager", null, "ResultManager" },
        new[] { "Prefab/Pool/arrow_down", null, "ArrowDown" },
        new[] { "Prefab/MapPool/PropInfoView", null, "PropInfoView" },
    };

    /// <summary>Starts a fresh game world whose scenes come from the host's table.</summary>
    public static void Start()
    {
        // The engine state is reset, Unity's random generator gets the fixed seed 1, and the
        // shared DragonBones clock is emptied so no armature from an earlier world keeps
        // advancing.
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        DragonBones.Animation.WorldClock.Clock.Clear();
        // BuildScene becomes the engine's scene builder: it creates a scene's root objects from
        // the tables by scene name.
        Engine.SceneBuilder = BuildScene;
        // In each prefab entry, element 0 is the resource path and element 1 the tag, or null to
        // leave the tag alone. Any further elements are a script name or a "Script.field=length"
        // rule.
        foreach (string[] p in prefabs)
        {
            GameObject prefab = Resources.Load<GameObject>(p[0]);
            if (p[1] != null) prefab.tag = p[1];
            foreach (string c in p.Skip(2))
            {
                // Splitting on both '.' and '=' turns "GameButtonController.countDowns=4" into the
                // script, the field and the length. A bare script name gives one element.
                string[] w = c.Split('.', '=');
                Component script = prefab.GetComponent(ComponentType(w[0]));
                // Only the three-part form goes on to shorten an array field.
                if (w.Length < 3) continue;
                FieldInfo f = script.GetType().GetField(w[1]);
                // A new array of the same element type and the given length receives the first
                // elements of the old one; countDowns=4 keeps elements 0 to 3. If the old array is
                // shorter than the length, Array.Copy throws.
                Array all = (Array)f.GetValue(script), kept = Array.CreateInstance(all.GetType().GetElementType(), int.Parse(w[2]));
                Array.Copy(all, kept, kept.Length);
                f.SetValue(script, kept);
            }
        }
    }

    /// <summary>
    /// An unknown scene name throws. Every scene gets a Main Camera tagged MainCamera and a
    /// GameManager carrying GamePayImpl. MapPool is created only while no active object of that
    /// name exists and is kept across loads through DontDestroyOnLoad. Then come the table roots: a
    /// root's first element is its name and the rest are component type names. GameGUILayer and
    /// GameLayer carry no components and are tagged with their own names.
    /// </summary>
    private static void BuildScene(string name)
    {
        if (!scenes.TryGetValue(name, out string[][] roots)) throw new ArgumentException("no scene " + name);
        Root("Main Camera", "MainCamera", typeof(Camera));
        Root("GameManager", null, ComponentType("GameManager"), ComponentType("GamePayImpl"));
        if (GameObject.Find("MapPool") == null) UnityEngine.Object.DontDestroyOnLoad(Root("MapPool", null, ComponentType("SpawnPool")));
        foreach (string[] r in roots)
            Root(r[0], r[0] == "GameGUILayer" || r[0] == "GameLayer" ? r[0] : null, r.Skip(1).Select(ComponentType).ToArray());
        // Links are wired after all roots exist because Named finds only objects already in the
        // scene. The owner component has the same type name as its object. A GameObject field
        // receives the target object itself; any other field receives the target's component of
        // the field's type.
        if (links.TryGetValue(name, out string[][] wires))
            foreach (string[] w in wires)
            {
                Component owner = Named(w[0]).GetComponent(ComponentType(w[0]));
                FieldInfo f = owner.GetType().GetField(w[1]);
                GameObject target = Named(w[2]);
                f.SetValue(owner, f.FieldType == typeof(GameObject) ? target : target.GetComponent(f.FieldType));
            }
    }

    /// <summary>
    /// The object is made through Engine.Placeholder, then gets its tag if one is given, then each
    /// component in the order listed.
    /// </summary>
    private static GameObject Root(string name, string tag, params Type[] components)
    {
        GameObject g = Engine.Placeholder(name, false);
        if (tag != null) g.tag = tag;
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    /// <summary>
    /// Game types are searched before Unity types, so a game class shares a simple name with a
    /// Unity one wins. An unknown name throws instead of returning null.
    /// </summary>
    private static Type ComponentType(string name)
    {
        Type t = typeof(GameManager).Assembly.GetTypes().FirstOrDefault(x => x.Name == name)
            ?? typeof(Camera).Assembly.GetTypes().FirstOrDefault(x => x.Name == name);
        if (t == null) throw new ArgumentException("no component " + name);
        return t;
    }

    /// <summary>
    /// Blank lines and lines starting with '#' are skipped. Each other line is echoed as "&gt;
    /// line" before it runs, so output follows the command that produced it. An exception from
    /// Execute ends the run.
    /// </summary>
    public static void Run(IEnumerable<string> lines)
    {
        foreach (string raw in lines)
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Execute(line);
        }
    }

    /// <summary>
    /// Splitting drops empty entries, so extra spaces between words do not matter. This also means
    /// "type" rejoins its text with single spaces. "frames 3" calls Engine.Frame three times. "tap"
    /// with two numbers uses that world point; with one word it uses the named object's position.
    /// "key" presses the key and then runs one frame.
    /// </summary>
    public static void Execute(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (w[0])
        {
            case "load": Engine.LoadScene(w[1]); break;
            case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(); break;
            case "wait": Engine.Wait(ParseFloat(w[1])); break;
            case "click": Click(w[1], w.Skip(2).ToArray()); break;
            case "press": Pointer(w[1], true); break;
            case "release": Pointer(w[1], false); break;
            case "type": Named(w[1]).GetComponent<UnityEngine.UI.InputField>().text = string.Join(" ", w.Skip(2)); break;
            case "tap": Tap(w.Length > 2 ? new Vector3(ParseFloat(w[1]), ParseFloat(w[2]), 0) : Named(w[1]).transform.position); break;
            case "drag": Drag(ParseFloat(w[1]), int.Parse(w[2])); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Engine.Frame(); break;
            case "add": Root(w[1], null, ComponentType(w[1])); break;
            case "prefs": Prefs(w.Skip(1).ToArray()); break;
            case "screen": Screen(); break;
            default: throw new ArgumentException("unknown command " + w[0]);
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    private static float ParseFloat(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Throwing instead of returning null stops a script at the command naming an object that is
    /// not found.
    /// </summary>
    private static GameObject Named(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) throw new ArgumentException("no active object " + name);
        return g;
    }

    // 按钮的 onClick: Component.Method [参数]; Component[i] 选第 i 个活动的实例
    private static void Click(string target, string[] args)
    {
        // The split is at the last dot: "DiamondsShopView.BtnBuyClick" gives the component
        // "DiamondsShopView" and the method "BtnBuyClick". A target without a dot makes Substring
        // throw.
        int dot = target.LastIndexOf('.');
        string comp = target.Substring(0, dot), method = target.Substring(dot + 1);
        // 付费结果只能由计费桩 (安卓端) 给出, 它总是回答未付
        if (method == "paySuccess") throw new ArgumentException("click cannot call paySuccess: a purchase is answered only by the billing stand-in, which answers unpaid");
        int index = 0;
        if (comp.EndsWith("]"))
        {
            // "Foo[1]" gives index 1 and component "Foo". The index counts in the order
            // FindObjectsOfType returns.
            index = int.Parse(comp.Substring(comp.IndexOf('[') + 1).TrimEnd(']'));
            comp = comp.Substring(0, comp.IndexOf('['));
        }
        UnityEngine.Object[] found = UnityEngine.Object.FindObjectsOfType(ComponentType(comp));
        if (found.Length <= index) throw new ArgumentException("no active " + comp);
        // The first public or non-public instance method with that name and argument count is
        // chosen; First throws when there is none.
        MethodInfo m = found[index].GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .First(x => x.Name == method && x.GetParameters().Length == args.Length);
        // Each text argument is converted to its parameter's type. For example, "click
        // DiamondsShopView.BtnBuyClick 6" passes the int 6.
        object[] values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // The reflection wrapper is removed and the game's own exception is rethrown with its
        // original stack trace.
        try { m.Invoke(found[index], values); }
        catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
    }

    /// <summary>
    /// A press sends OnMouseEnter and then OnMouseDown; a release sends OnMouseUpAsButton and then
    /// OnMouseExit. Each component implementing the EventSystems pointer handlers then gets enter
    /// and down, or up, click and exit, in that order, all sharing one new PointerEventData. A
    /// release does not check that a press came first.
    /// </summary>
    private static void Pointer(string name, bool down)
    {
        GameObject g = Named(name);
        PointerEventData data = new PointerEventData();
        // 精灵按钮 (带碰撞体) 收到的鼠标消息
        foreach (string message in down ? new[] { "OnMouseEnter", "OnMouseDown" } : new[] { "OnMouseUpAsButton", "OnMouseExit" }) g.SendMessage(message);
        foreach (Component c in g.GetComponents<Component>())
        {
            if (down)
            {
                (c as IPointerEnterHandler)?.OnPointerEnter(data);
                (c as IPointerDownHandler)?.OnPointerDown(data);
            }
            else
            {
                (c as IPointerUpHandler)?.OnPointerUp(data);
                (c as IPointerClickHandler)?.OnPointerClick(data);
                (c as IPointerExitHandler)?.OnPointerExit(data);
            }
        }
    }

    // 鼠标在一个世界坐标点按下, 下一帧抬起
    private static void Tap(Vector3 at)
    {
        // Two frames run after the press, matching the comment's release on the following frame.
        Input.PressMouse(at);
        Engine.Frame();
        Engine.Frame();
    }

    // 一根手指横向滑动: 每帧移动 DX 像素, 共 N 帧, 下一帧抬起
    private static void Drag(float dx, int frames)
    {
        // The loop runs frames + 1 times. For "drag 10 3" it adds three Moved touches of 10
        // pixels, then an Ended touch that also carries a 10-pixel delta, with one frame after
        // each touch.
        for (int i = 0; i <= frames; i++)
        {
            Input.AddTouch(new Touch { phase = i < frames ? TouchPhase.Moved : TouchPhase.Ended, deltaPosition = new Vector2(dx, 0), deltaTime = Engine.FrameTime });
            Engine.Frame();
        }
    }

    /// <summary>
    /// With no keys, every stored pref is printed; otherwise only the listed keys are printed, in
    /// the order PlayerPrefs.All gives them. A listed key that is not stored prints nothing.
    /// </summary>
    private static void Prefs(string[] keys)
    {
        foreach (KeyValuePair<string, object> p in PlayerPrefs.All())
            if (keys.Length == 0 || keys.Contains(p.Key)) Console.WriteLine("  " + p.Key + " = " + p.Value);
    }

    private static void Screen()
    {
        // Only parentless scene objects start the walk; Print reaches their children.
        foreach (GameObject g in Engine.SceneObjects().Where(x => x.transform.parent == null)) Print(g, 1);
    }

    private static void Print(GameObject g, int depth)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!g.activeInHierarchy) return;
        List<string> parts = new List<string>();
        foreach (Component c in g.GetComponents<Component>())
        {
            // Non-empty Text is shown quoted, with line breaks escaped. An Image or SpriteRenderer
            // sprite is shown only when its name differs from the object's name. Components whose
            // type has no namespace are shown by type name, and other library components are left
            // out.
            if (c is UnityEngine.UI.Text t && t.text != "") parts.Add("\"" + t.text.Replace("\n", "\\n") + "\"");
            else if (c is UnityEngine.UI.Image i && i.sprite != null && i.sprite.name != g.name) parts.Add("image " + i.sprite.name);
            else if (c is SpriteRenderer s && s.sprite != null && s.sprite.name != g.name) parts.Add("sprite " + s.sprite.name);
            else if (c.GetType().Namespace == null) parts.Add(c.GetType().Name);
        }
        // A root is always printed; a deeper object with nothing to show is not printed, but its
        // children are still visited, indented two spaces per level.
        if (parts.Count > 0 || depth == 1) Console.WriteLine(new string(' ', depth * 2) + g.name + " " + string.Join(" ", parts));
        foreach (Transform child in g.transform) Print(child.gameObject, depth + 1);
    }

    public static int Main(string[] args)
    {
        // Exactly one script file is accepted; anything else prints usage and returns exit code 2.
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- FILE");
            return 2;
        }
        // Start must run before the script so that the engine, the scene builder and the prefab
        // settings are ready.
        Start();
        Run(File.ReadAllLines(args[0]));
        return 0;
    }
}
