// The example that plays Unity's part for the game: the build list, each scene's objects laid out
// in code (blank placeholders for art), and typed commands, one a line, as a player's input.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every frame advances the game by 0.02 s before Time.timeScale is applied, so "wait 1" runs
    /// 50 frames.
    /// </summary>
    const float FrameSeconds = 0.02f;

    // In this order, GameMenuWinScripts' buildIndex - 2 and - 3 reach _WorkshopScene and _MainMenu.
    static readonly (string, Action)[] Build =
    {
        ("_MainMenu", () => new GameObject("MainMenu", typeof(MainMenuScript))),
        ("_WorkshopScene", Workshop),
        ("_Credits", () => new GameObject("Credits", typeof(CreditsScript))),
        ("Bag_5", () =>
        {
            // The Score object carries both a Text, which the tests expect to read "Time: 0", and
            // the FromGameToMenu script whose method they click.
            new GameObject("Score", typeof(Text), typeof(FromGameToMenu));
            new GameObject("Win", typeof(GameMenuWinScripts));
        }),
        ("_GameOver", () => new GameObject("GameOver", typeof(GameOverScript))),
        ("Bag_1", Bag1),
        ("Bag_2", Bag2),
        ("Bag_3", Bag3),
        ("Bag_4", Bag4),
        ("Couch_1", () => { }),
        ("Shoes_1", () => { }),
        ("Vase_1", () => { }),
    };

    /// <summary>
    /// Reads commands from standard input until it ends or the game calls Application.Quit.
    /// </summary>
    public static void Main() => Run(Console.In);

    public static void Run(TextReader input)
    {
        Engine.Start(Build);
        // Engine.Start has already loaded and printed the first scene, _MainMenu, before the first
        // line is read; once Engine.quit is set, any lines still waiting are never read.
        for (string line; !Engine.quit && (line = input.ReadLine()) != null;) Do(line);
    }

    // Each command but wait and show is followed by one frame, which takes its input.
    public static void Do(string line)
    {
        // Splitting drops repeated spaces, so "wait  1" reads as "wait 1"; a blank line has no
        // words and returns here without running a frame.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        try
        {
            // click, drag and show name their object in the second word, and drag's optional fifth
            // word names a drop target. If any named object is missing, Find has already printed
            // why and the command does nothing, not even a frame. A missing second word throws
            // IndexOutOfRangeException instead and ends in "Cannot read".
            var named = a[0] is "click" or "drag" or "show";
            var o = named ? Find(a[1]) : null;
            var target = a[0] == "drag" && a.Length > 4 ? Find(a[4]) : null;
            if (named && o == null || a[0] == "drag" && a.Length > 4 && target == null) return;
            switch (a[0])
            {
                case "click":
                    var found = false;
                    // Every script on the object that has a public method of that name runs, so a
                    // name shared by two scripts calls both; the call happens at once, before the
                    // frame that follows.
                    foreach (var script in o.GetComponents<MonoBehaviour>())
                        if (script.GetType().GetMethod(a[2]) is { } method)
                        {
                            method.Invoke(script, null);
                            found = true;
                        }
                    if (!found) Console.WriteLine($"No method {a[2]} on {a[1]}");
                    break;
                // The key joins the held set at once, but Input.GetKeyDown reports it only in the
                // frame that follows, whose start finds it held now and not held before. A name
                // outside KeyCode makes Enum.Parse throw ArgumentException, which is caught below.
                case "press": Engine.held.Add(Enum.Parse<KeyCode>(a[1])); break;
                case "release": Engine.held.Remove(Enum.Parse<KeyCode>(a[1])); break;
                // Screen pixels, which Camera.ScreenToWorldPoint here maps one to one into world
                // units.
                case "mouse": Engine.mouse = new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0); break;
                // Only the held flag changes; the next frame turns the change into a single
                // mouse-down or mouse-up.
                case "down": Engine.mouseHeld = true; break;
                case "up": Engine.mouseHeld = false; break;
                case "drag": Drag(o, new Vector2(float.Parse(a[2]), float.Parse(a[3])), target); break;
                case "wait":
                    // Seconds become whole frames by rounding: "wait 0.04" runs 2 frames and a
                    // negative wait runs none. Returning skips the extra frame, and the loop stops
                    // early once the game quits.
                    for (var n = Math.Round(float.Parse(a[1]) / FrameSeconds); n > 0 && !Engine.quit; n--) Engine.Frame(FrameSeconds);
                    return;
                case "show": Show(o); return;
                default:
                    Console.WriteLine("Unknown command: " + line);
                    return;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException or FormatException or ArgumentException)
        {
            // Only missing words, unreadable numbers and unknown key names end up here; the line
            // is reported and no frame runs.
            Console.WriteLine("Cannot read: " + line);
            return;
        }
        // Scripts see a command's input only through this trailing frame, and a scene load that a
        // clicked method asks for takes effect at its end.
        Engine.Frame(FrameSeconds);
    }

    static GameObject Find(string name)
    {
        // GameObject.Find skips inactive objects, so an inactive object is reported here as
        // missing.
        var o = GameObject.Find(name);
        if (o == null) Console.WriteLine("No object named " + name);
        return o;
    }

    // The event system's part in a drag: pointer down, begin, one drag, a drop on the target, end.
    static void Drag(GameObject o, Vector2 delta, GameObject target)
    {
        // One PointerEventData goes through all five steps, so anything a handler sets on it is
        // seen by the handlers after it. With no target the drop step is skipped, and the end step
        // still runs.
        var e = new PointerEventData { pointerDrag = o, delta = delta };
        foreach (var h in o.GetComponents<IPointerDownHandler>()) h.OnPointerDown(e);
        foreach (var h in o.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(e);
        foreach (var h in o.GetComponents<IDragHandler>()) h.OnDrag(e);
        foreach (var h in target?.GetComponents<IDropHandler>() ?? new IDropHandler[0]) h.OnDrop(e);
        foreach (var h in o.GetComponents<IEndDragHandler>()) h.OnEndDrag(e);
    }

    static void Show(GameObject o)
    {
        Console.WriteLine($"{o.name} at {o.transform.position}, active: {o.activeSelf}");
        // Each component lists only its public fields, not its properties; name is left out
        // because every component copies its object's name.
        foreach (var c in o.GetComponents<Component>())
            Console.WriteLine($"  {c.GetType().Name}: " + string.Join(", ", c.GetType().GetFields().Where(f => f.Name != "name").Select(f => f.Name + "=" + Value(f.GetValue(c)))));
    }

    /// <summary>
    /// Collections print their items separated by spaces, so a list of 1 and 2 prints as "1 2"; a
    /// string stays whole, and null prints as an empty string.
    /// </summary>
    static string Value(object v) => v is IEnumerable list and not string ? string.Join(" ", list.Cast<object>()) : v + "";

    /// <summary>
    /// With no parent, setting position sets localPosition to the same point.
    /// </summary>
    static GameObject Put(string name, float x, float y, params Type[] types)
    {
        var o = new GameObject(name, types);
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    static void PauseMenu()
    {
        var panel = new GameObject("PausePanel");
        // The panel starts inactive, so GameObject.Find misses it until the pause script activates
        // it.
        panel.SetActive(false);
        new GameObject("PauseMenu", typeof(PauseMenu)).GetComponent<PauseMenu>().pauseMenu = panel;
    }

    static void Workshop()
    {
        new GameObject("Workshop", typeof(WorkshopScript));
        new GameObject("GlobalGameManager", typeof(GlobalGameManager));
        // A wide circle whose top is the floor, at y = 0.
        var ground = Put("Ground", 0, -1000, typeof(CircleCollider2D));
        // Layer 8 gives the ground mask 1 << 8 = 256, so the controller's ground check matches the
        // ground and not the player, which stays on layer 0.
        ground.layer = 8;
        ground.GetComponent<CircleCollider2D>().radius = 1000;
        // The default radius of 0.5 puts the player's bottom on the floor at y 0. Its centre sits
        // 1000.5 from the ground's centre, exactly the sum of the two radii, so the strict Touch
        // test does not push it.
        var player = Put("Player", 0, 0.5f, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Animator), typeof(Controller));
        var feet = Put("groundcheck", 0, 0);
        // SetParent keeps the feet at world (0, 0), which is a local offset of (0, -0.5), so they
        // follow the player. While the player stands, the feet are 1000 from the ground's centre,
        // less than 1000 + 0.2, so the check overlaps the ground.
        feet.transform.SetParent(player.transform);
        var controller = player.GetComponent<Controller>();
        controller.speed = 5;
        controller.jumpforce = 10;
        controller.checkRadius = 0.2f;
        controller.extrajumpvalue = 1;
        controller.whatisground = 1 << ground.layer;
        controller.groundcheck = feet.transform;
        PauseMenu();
    }

    static void Bag1()
    {
        var canvas = new GameObject("Canvas", typeof(Canvas)).GetComponent<Canvas>();
        // A scale of 2 is why the tests expect a drag of (10, 20) to move a piece by (5, 10).
        canvas.scaleFactor = 2;
        var bag = new GameObject("BagComplete", typeof(BagComplete)).GetComponent<BagComplete>();
        // Four pieces sit at x 100 to 400 on y 0, each below a slot at the same x on y 200.
        for (var i = 1; i <= 4; i++)
        {
            var piece = new GameObject("Piece" + i, typeof(RectTransform), typeof(CanvasGroup), typeof(DGDPBiscuitOy));
            piece.GetComponent<RectTransform>().anchoredPosition = new Vector2(100 * i, 0);
            piece.GetComponent<DGDPBiscuitOy>().Bag = bag;
            // A [SerializeField] private field, set as Unity's scene loading sets it.
            typeof(DGDPBiscuitOy).GetField("canvas", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(piece.GetComponent<DGDPBiscuitOy>(), canvas);
            new GameObject("Slot" + i, typeof(RectTransform), typeof(Broken)).GetComponent<RectTransform>().anchoredPosition = new Vector2(100 * i, 200);
        }
        PauseMenu();
    }

    static void Bag2()
    {
        // The tests read the prompt from DisplayerBox, and PASS or FAILED from PassBox.
        var game = new GameObject("QTE", typeof(QTEMINIGAME)).GetComponent<QTEMINIGAME>();
        game.DisplayerBox = new GameObject("DisplayerBox", typeof(Text));
        game.PassBox = new GameObject("PassBox", typeof(Text));
        PauseMenu();
    }

    // A body that the mouse moves, without gravity, and three triggers for it to wipe away.
    static T Mover<T>(string name, float radius, string spots)
    {
        // Camera.main returns the first live Camera, so it finds this one in the scene.
        new GameObject("Camera", typeof(Camera));
        var o = new GameObject(name, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(T));
        // A gravity scale of 0 keeps Engine's gravity from pulling the body down between mouse
        // moves.
        o.GetComponent<Rigidbody2D>().gravityScale = 0;
        o.GetComponent<CircleCollider2D>().radius = radius;
        for (var i = 1; i <= 3; i++)
        {
            // The three spots share one name and sit at x 100, 200 and 300 on y 100, so
            // GameObject.Find returns the first one still left; the tests use this to see which
            // are gone.
            var spot = Put(spots, 100 * i, 100, typeof(CircleCollider2D)).GetComponent<CircleCollider2D>();
            spot.radius = 20;
            spot.isTrigger = true;
        }
        PauseMenu();
        return o.GetComponent<T>();
    }

    static void Bag3()
    {
        var trail = new GameObject("BladeTrail");
        // A prefab is an asset, not one of the scene's objects.
        Engine.objects.Remove(trail);
        Mover<Blade>("Blade", 10, "SandingArea").bladeTrail = trail;
    }

    /// <summary>
    /// The timer is given the Sponge's ClickDrag, whose timepass field the tests set to stop the
    /// timer from ending the game.
    /// </summary>
    static void Bag4() => new GameObject("Timer", typeof(Timer)).GetComponent<Timer>().clickdrag = Mover<ClickDrag>("Sponge", 20, "paint");
}
