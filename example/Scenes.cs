// The engine's part: builds the game's scenes in code from its own classes, and sends the physics events Unity would.
using System;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using AnimType = EaseAnimation.AnimType;

/// <summary>
/// Builds each scene in code when Engine loads it, and through Frame gives the ball its wall
/// bounces and its entry into the hole.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Scene indexes 1 to Levels are levels; the level page shows Levels + 1 buttons, Level0 to
    /// Level3.
    /// </summary>
    public const int Levels = 3;
    // Levels draw walls by touch (DrawLinesMobile) instead of with the mouse (DrawLines).
    public static bool touch;
    /// <summary>
    /// Built once in Install as assets, outside Engine.objects, so scene loads do not destroy them,
    /// they get no Awake and Find never reaches them.
    /// </summary>
    static GameObject exitPanel, round;

    public static void Install()
    {
        // Scene 0 is MainMenu, 1 to 3 are Level1 to Level3 and 4 is GameOver, the same split Build
        // makes on the index.
        Engine.scenes = Enumerable.Range(1, Levels).Select(i => "Level" + i).Prepend("MainMenu").Append("GameOver").ToArray();
        Engine.build = Build;
        exitPanel = Engine.Asset(ExitPanel);
        round = Engine.Asset(() => new GameObject("round"));
    }

    /// <summary>
    /// Last picks the most recently made object of that name, which matters since many objects
    /// share names such as Text or Panel; with no match Last throws.
    /// </summary>
    public static T Find<T>(string name) => Engine.objects.Last(o => o.name == name).GetComponent<T>();

    /// <summary>
    /// Every scene starts with a camera at z = -10 tagged MainCamera, which Camera.main and
    /// Manager's screen check rely on, then adds the menu, level or game over parts by index.
    /// </summary>
    static void Build(int index)
    {
        Make("Camera", null, typeof(Camera)).tag = "MainCamera";
        Find<Transform>("Camera").position = new Vector3(0, 0, -10);
        Make("Helper", null, typeof(Helper));
        // Every scene's ExitControl gets the same exitPanel asset.
        Make("Exit", null, typeof(ExitControl)).GetComponent<ExitControl>().ExitPanel = exitPanel;
        GameObject canvas = Make("Canvas", null);
        if (index == 0)
            MainMenu(canvas);
        else if (index <= Levels)
            Level(canvas);
        else
            GameOver(canvas);
    }

    static void MainMenu(GameObject canvas)
    {
        Make("ExtInit", null, typeof(ExtInit)).GetComponent<ExtInit>().fonts =
            new[] { new TextMeshProFont { name = "Latin" }, new TextMeshProFont { name = "CJK" } };
        GameObject levels = LevelsPage(canvas);
        // The Easy and Hard start buttons differ only in easy; both open the same level page.
        foreach (bool easy in new[] { true, false })
        {
            var start = Add<LevelLoader>(easy ? "Easy" : "Hard", canvas);
            start.easy = easy;
            start.CanvasLevels = levels;
        }
        Add<CanvasLevelsSetAction>("Levels", canvas).CanvasLevels = levels;
        Add<LevelLoader>("Reset", canvas).type = LevelLoader.Type.reset;
        Audio(canvas);
        // One button per ExtCalls action except Record, which only the level's menu has; each gets
        // a Text child as myText.
        foreach (ExtCalls.Action action in Enum.GetValues<ExtCalls.Action>().Where(a => a != ExtCalls.Action.Record))
        {
            var call = Add<ExtCalls>(action.ToString(), canvas, typeof(Button));
            call.action = action;
            call.myText = Add<CanvasRenderer>("Text", call.gameObject);
        }
        // The rate bubble is built inactive, its panel's opening animation set to play on start,
        // and BringBubble holds it under the key rate.
        GameObject bubble = Make("RateBubble", canvas);
        GameObject panel = Make("Panel", bubble);
        Pop(panel, true);
        Animate(Make("Close", panel, typeof(Bubble)), (AnimType.Scale, Vector3.zero));
        bubble.SetActive(false);
        var bring = Add<BringBubble>("BringBubble", canvas);
        bring.bubble = bubble;
        bring.key = "rate";
    }

    static void Level(GameObject canvas)
    {
        // Manager comes first among its components, and touch picks which drawing behaviour the
        // level gets.
        var manager = Add<Manager>("Manager", null, typeof(Actuator), touch ? typeof(DrawLinesMobile) : typeof(DrawLines));
        manager.ballSpeedEASY = 500;
        manager.ballSpeedHARD = 600;
        manager.powerupDuration = 10;
        manager.availableWalls = 3;
        manager.GetComponent<Actuator>().BallLaunchDelay = .5f;
        // The spark starts inactive and is handed to the drawing behaviour.
        Transform spark = Make("Spark", null).transform;
        spark.gameObject.SetActive(false);
        if (touch)
        {
            var draw = manager.GetComponent<DrawLinesMobile>();
            (draw.round, draw.material, draw.spark) = (round, new Material(), spark);
        }
        else
        {
            var draw = manager.GetComponent<DrawLines>();
            (draw.material, draw.spark) = (new Material(), spark);
        }
        // Two balls, one above at (0, 6) unturned and one left at (-4, 0) turned 90 degrees;
        // Manager.Awake keeps one of them at random.
        AddBall(new Vector3(0, 6), 0, BallEditor.Zone.top);
        AddBall(new Vector3(-4, 0), 90, BallEditor.Zone.left);
        // The Finish tag is what Frame looks up each frame to find the hole, which sits at (1.5,
        // -3) and opens on start through Pop.
        var hole = Add<Hole>("Hole", null, typeof(CircleCollider2D), typeof(AudioSource));
        (hole.next, hole.collisionMargin, hole.gameObject.tag, hole.transform.position) = (true, 50, "Finish", new Vector3(1.5f, -3));
        Pop(hole.gameObject, true);
        Make("spark", hole.gameObject).SetActive(false);

        Make("Number", canvas, typeof(TextMeshProUGUI), typeof(LevelNumber));
        // Scoring finds its label with GetComponentInChildren, so the Text child is needed.
        GameObject score = Make("Score", canvas, typeof(CanvasGroup), typeof(Scoring));
        Make("Text", score, typeof(Text));
        var chrono = Add<Chrono>("Chrono", canvas, typeof(CanvasGroup));
        chrono.timers = new[] { Add<Text>("Star", chrono.gameObject), Add<Text>("Lightning", chrono.gameObject) };
        // The timer panel starts at scale 0 and is shown by the same four animations as the score.
        chrono.transform.localScale = Vector3.zero;
        // Indexes 0 and 1 scale and fade in, 2 and 3 scale and fade out, the order Scoring.EaseIn
        // and EaseOut play them in.
        foreach (GameObject panel in new[] { score, chrono.gameObject })
            Animate(panel, (AnimType.Scale, Vector3.one), (AnimType.fade, Vector3.one), (AnimType.Scale, Vector3.zero), (AnimType.fade, Vector3.zero));
        Make("Flash", canvas, typeof(Image), typeof(FlashRed));
        Make("Walls", canvas, typeof(Easy));
        Make("Hint", canvas, typeof(AutoRemoveOnAwake));
        var speed = Add<Slider>("Speed", canvas, typeof(DebugSpeed));
        (speed.minValue, speed.maxValue) = (10, 20);
        GameObject levels = LevelsPage(canvas);
        Add<CanvasLevelsSetAction>("Levels", canvas).CanvasLevels = levels;
        // Reload gets the score and timer panels as screenItems, a .5 second wait and the level
        // page.
        var reload = Add<LevelLoader>("Reload", canvas);
        (reload.type, reload.screenItems, reload.timeToWait, reload.CanvasLevels) = (LevelLoader.Type.reload, new[] { score, chrono.gameObject }, .5f, levels);
        // Menu.Awake reads animation 1 for CloseDuration, so Pop must add the pair here, before
        // the scene is refreshed; the menu stays closed on start.
        GameObject menu = Make("Menu", canvas, typeof(Menu));
        Pop(menu, false);
        Audio(menu);
        foreach (LevelLoader.Type type in new[] { LevelLoader.Type.home, LevelLoader.Type.next })
            Add<LevelLoader>(type.ToString(), menu).type = type;
        Add<ExtCalls>("Record", menu).action = ExtCalls.Action.Record;
    }

    static void GameOver(GameObject canvas)
    {
        GameObject unlocked = Make("Unlocked", canvas);
        unlocked.SetActive(false);
        var over = Add<GameOverController>("GameOver", null, typeof(AudioSource), typeof(CanvasGroup));
        (over.UnlockedLevels, over.AdsUI) = (unlocked, over.GetComponent<CanvasGroup>());
        Make("Number", canvas, typeof(TextMeshProUGUI), typeof(LevelNumber));
        var home = Add<LevelLoader>("Home", canvas, typeof(Button), typeof(ButtonEnabler));
        home.type = LevelLoader.Type.home;
        // Nine screen items, named Item except index 4, remove, and index 5, RemoveAds.
        home.screenItems = Enumerable.Range(0, 9).Select(i => Make(i == 4 ? "remove" : i == 5 ? "RemoveAds" : "Item", canvas)).ToArray();
        home.GetComponent<Button>().interactable = false;
        home.GetComponent<ButtonEnabler>().delay = 1;
        Add<LevelLoader>("Reset", canvas).type = LevelLoader.Type.reset;
    }

    static GameObject ExitPanel()
    {
        // Made under Engine.Asset, so the whole exit window stays out of Engine.objects; the
        // bubble's ExitWindows points back at this root.
        GameObject root = Make("ExitWindows", null);
        GameObject panel = Make("Panel", root);
        Pop(panel, true);
        var bubble = Add<ExitBubble>("Bubble", panel);
        bubble.ExitWindows = root;
        Animate(bubble.gameObject, (AnimType.Scale, Vector3.zero));
        return root;
    }

    static GameObject LevelsPage(GameObject canvas)
    {
        var page = Add<LevelsPage>("CanvasLevels", canvas, typeof(CanvasGroup));
        Pop(page.gameObject, false);
        page.Image = Make("Image", page.gameObject);
        GameObject grid = Make("Grid", page.gameObject);
        for (int i = 0; i <= Levels; i++)
            Make("Text", Make("Level" + i, grid, typeof(Button), typeof(LockedLevel)), typeof(CanvasRenderer), typeof(TextMeshProUGUI));
        page.gameObject.SetActive(false);
        return page.gameObject;
    }

    static void AddBall(Vector3 position, float angle, BallEditor.Zone zone)
    {
        // BallEditor before Ball: both balls adapt to the screen before the unpicked one switches itself off.
        var editor = Add<BallEditor>("Ball", null, typeof(Ball), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(AudioSource));
        (editor.gameObject.tag, editor.transform.position, editor.transform.localEulerAngles) = ("Player", position, new Vector3(0, 0, angle));
        (editor.zone, editor.GetComponent<CircleCollider2D>().radius) = (zone, .25f);
        Animate(editor.gameObject, (AnimType.Scale, Vector3.zero));
    }

    static void Audio(GameObject parent) => Make("Text", Make("Audio", parent, typeof(AudioController)), typeof(Text));

    // Animation 0 opens (scales to 1), animation 1 closes (scales to 0).
    static void Pop(GameObject g, bool playOnStart)
    {
        Animate(g, (AnimType.Scale, Vector3.one), (AnimType.Scale, Vector3.zero));
        g.GetComponent<EaseAnimator>().animations[0].playOnStart = playOnStart;
    }

    /// <summary>
    /// Each entry becomes an EaseAnimation of .3 seconds with OutExpo, in the array's order, so the
    /// list index is the number passed to EaseAnimator.Play.
    /// </summary>
    static void Animate(GameObject g, params (AnimType type, Vector3 to)[] animations) =>
        g.AddComponent<EaseAnimator>().animations = animations.Select(a =>
        {
            var animation = g.AddComponent<EaseAnimation>();
            (animation.animType, animation.to, animation.duration, animation.easeType) = (a.type, a.to, .3f, Ease.OutExpo);
            return animation;
        }).ToArray();

    /// <summary>
    /// The constructor adds the components in the order given; with a null parent the object is a
    /// scene root, which the next Load destroys.
    /// </summary>
    static GameObject Make(string name, GameObject parent, params Type[] types)
    {
        var g = new GameObject(name, types);
        if (parent != null)
            g.transform.SetParent(parent.transform);
        return g;
    }

    /// <summary>
    /// T goes first so that GetComponent&lt;T&gt; returns that component and not one of the extra
    /// types.
    /// </summary>
    static T Add<T>(string name, GameObject parent, params Type[] more) where T : Component =>
        Make(name, parent, more.Prepend(typeof(T)).ToArray()).GetComponent<T>();

    // Unity's physics events: a ball crossing a wall bounces off it, a ball over the hole's trigger enters it.
    public static void Frame()
    {
        // Engine.Frame runs first, so the bounce test sees the position after this frame's move.
        Engine.Frame();
        Ball ball = Ball.current;
        // Nothing happens with no current ball or while its body is kinematic.
        if (!ball || ball.GetComponent<Rigidbody2D>().isKinematic)
            return;
        var body = ball.GetComponent<Rigidbody2D>();
        Vector2 p = ball.transform.position;
        // Every EdgeCollider2D counts as a wall from its first to its second point, with the
        // points taken as world coordinates.
        foreach (EdgeCollider2D wall in Engine.objects.Select(o => o.GetComponent<EdgeCollider2D>()).Where(w => w != null).ToList())
        {
            Vector2 a = wall.points[0], along = (wall.points[1] - a).normalized, normal = new Vector2(-along.y, along.x);
            float side = Dot(p - a, normal), at = Dot(p - a, along);
            // A hit needs the ball within .25, its collider radius, of the line, between the ends
            // and moving toward it; for a wall from (-1, 0) to (1, 0), normal (0, 1), a ball at
            // (0, .2) moving (0, -5) has side .2 and normal speed -5, so it is reflected to (0,
            // 5), and the direction test stops a second bounce next frame while it is still within
            // .25.
            if (Math.Abs(side) < .25f && at >= 0 && at <= (wall.points[1] - a).magnitude && Dot(body.velocity, normal) * side < 0)
            {
                body.velocity -= 2 * Dot(body.velocity, normal) * normal;
                // The ball gets OnCollisionEnter2D with an empty Collision2D.
                ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
            }
        }
        GameObject hole = GameObject.FindGameObjectWithTag("Finish");
        var trigger = hole?.GetComponent<CircleCollider2D>();
        // The ball enters when closer than the trigger radius times the hole's x scale, so a hole
        // scaled to 0 takes nothing; a missing hole or a disabled trigger is skipped.
        if (trigger != null && trigger.enabled && Vector2.Distance(p, hole.transform.position) < trigger.radius * hole.transform.localScale.x)
            hole.SendMessage("OnTriggerEnter2D", ball.GetComponent<CircleCollider2D>());
    }

    static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

    // A finger or mouse drag from one world point to another, a frame each for press, move and release.
    public static void DrawWall(Vector2 from, Vector2 to)
    {
        // Press at from, drag to to and release at to, one Frame each, so a drawing behaviour sees
        // a press, a move and a release in turn.
        foreach ((Vector2 at, bool held) in new[] { (from, true), (to, true), (to, false) })
        {
            // World point to viewport, then times the screen size, gives the pixel position that
            // mouse input reports.
            Vector3 view = Camera.main.WorldToViewportPoint(at);
            (Engine.mousePosition, Engine.mouse) = (new Vector3(view.x * Screen.width, view.y * Screen.height), held);
            Frame();
        }
    }
}
