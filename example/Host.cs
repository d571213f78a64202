// The engine's host part: builds the title scene and the prefabs in code (placeholders for the
// engine's scene and prefab files), steps frames, takes typed input and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's objects in code and drives them from text commands. Start resets the scene and
/// registers a builder for each prefab name, so loading and instantiating a prefab runs its builder
/// and adds a fresh copy to the scene. It then builds the title panel and the sound object and
/// steps one frame. The buttons map, filled by every builder, stands in for click wiring: Run looks
/// a clicked object up in it and calls its Action, then ends each command with one more frame. Show
/// prints the active tree.
/// </summary>
public static class Host
{
    // The button of each object and the script method the layout wires to it.
    static readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();

    public static void Start()
    {
        // Clearing both lets Start run again in one process, as each test does; otherwise objects
        // of an earlier game would stay among the roots and still be found by name.
        Engine.scene.Clear();
        buttons.Clear();
        // Each entry runs its builder on every instantiation, and the GameObject constructor adds
        // each new object to the scene, so every copy is new.
        Resources.prefabs["choosep"] = Menu;
        Resources.prefabs["storypad"] = Story;
        Resources.prefabs["pausep"] = () => Panel("pausep", true);
        Resources.prefabs["winpanel"] = Win;
        Resources.prefabs["losepanel"] = () => Panel("losepanel");
        for (int n = 1; n <= 30; n++)
        {
            // The name is declared inside the loop so each lambda captures its own string;
            // capturing n, which C# shares across all iterations of a for loop, would make every
            // level build as level31.
            string name = "level" + n;
            Resources.prefabs[name] = () => Level(name);
        }
        // Registers the sprite names 50 to 59, 20 to 23, 30 to 33 and 41 to 43; loading any other
        // sprite name gives null.
        foreach (var n in Enumerable.Range(50, 10).Concat(Enumerable.Range(20, 4)).Concat(Enumerable.Range(30, 4)).Concat(Enumerable.Range(41, 3)))
            Resources.sprites.Add("" + n);

        // The title panel sits under a root named mycan; Obj with a null parent leaves the object
        // among the scene roots.
        var panel = Obj("mypanel", Obj("mycan", null).transform);
        var title = Add<startfunc>("start", panel.transform);
        // The start script gets its own object as startp, and clicking start calls startwork.
        title.startp = title.gameObject;
        buttons[title.gameObject] = title.startwork;
        var sound = Obj("soundl", null);
        // The tag lets code find the sound object by tag; audioarr[i] is the child named sound
        // plus i, seven in all, sound0 to sound6.
        sound.tag = "soundl";
        sound.AddComponent<soundl>().audioarr = Enumerable.Range(0, 7).Select(i => Add<AudioSource>("sound" + i, sound.transform)).ToArray();
        // This frame runs the Start method of every active script before the first command.
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Extra spaces are dropped, and a blank line returns before the closing frame, so it
        // changes nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Numbers parse with the invariant culture, so the point is the decimal mark; a missing
        // word throws IndexOutOfRangeException and a word that is not a number throws
        // FormatException.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        PointerEventData Pointer() => new PointerEventData { position = new Vector2(Number(1), Number(2)) };
        switch (words[0])
        {
            case "click":
                // Only active objects that a builder registered can be clicked; with duplicate
                // names the first in depth-first scene order wins.
                var button = Engine.Active().FirstOrDefault(go => go.name == words[1] && buttons.ContainsKey(go));
                if (button == null) Console.WriteLine(words[1] + " is not an active button");
                else buttons[button]();
                break;
            // Pointer commands ignore the position when choosing a target: the first active
            // component with the handler gets the event, and when there is none, ?. skips the
            // call.
            case "down": Handler<IPointerDownHandler>()?.OnPointerDown(Pointer()); break;
            case "drag": Handler<IDragHandler>()?.OnDrag(Pointer()); break;
            case "up": Handler<IPointerUpHandler>()?.OnPointerUp(Pointer()); break;
            case "hit": Contact(words[1], words[2], "OnTriggerEnter2D"); break;
            case "leave": Contact(words[1], words[2], "OnTriggerExit2D"); break;
            case "frame":
                // The loop runs one frame fewer than asked because the frame after the switch
                // completes the count: frame 5 runs four here and one below; frame 0 or 1 runs
                // just that one.
                for (int i = 1; i < Number(1); i++) Engine.Frame();
                break;
            case "show": Console.Write(Show()); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
        // Every command, unknown ones and show included, is followed by one frame, so Start and
        // Update react before the next line.
        Engine.Frame();
    }

    static T Handler<T>() where T : class
    {
        var handler = Engine.Active().Select(go => go.GetComponent<T>()).FirstOrDefault(h => h != null);
        if (handler == null) Console.WriteLine("nothing takes the pointer");
        return handler;
    }

    static void Contact(string a, string b, string message)
    {
        // Find only sees active objects, so a destroyed or hidden object is reported as not
        // active.
        GameObject first = GameObject.Find(a), second = GameObject.Find(b);
        if (first == null || second == null)
        {
            Console.WriteLine("no active " + (first == null ? a : b));
            return;
        }
        // Each side receives the other's collider, which is null when that object has none.
        Collider2D firstCollider = first.GetComponent<Collider2D>(), secondCollider = second.GetComponent<Collider2D>();
        // The first object hears first; if that destroys the second, the second's SendMessage does
        // nothing, since a destroyed object is not active in the hierarchy.
        first.SendMessage(message, secondCollider);
        second.SendMessage(message, firstCollider);
    }

    // Each active object, indented under its parent, with its text, sprite, alpha, position and rotation.
    public static string Show()
    {
        var screen = new StringBuilder();
        void Line(Transform t, int depth)
        {
            var go = t.gameObject;
            // An inactive object is skipped together with its whole subtree; each level of depth
            // indents by two spaces.
            if (!go.activeSelf) return;
            screen.Append(' ', depth * 2).Append(go.name);
            var text = go.GetComponent<Text>();
            var image = go.GetComponent<Image>();
            if (text != null) screen.Append(" \"" + text.text + "\"");
            if (image?.sprite != null) screen.Append(" [" + image.sprite.name + "]");
            // Text wins over Image when an object has both; alpha is printed only below 1, and
            // position only when x or y is non-zero, so z never shows.
            var graphic = (Graphic)text ?? image;
            if (graphic != null && graphic.color.a < 1) screen.Append(" alpha " + F(graphic.color.a));
            if (t.localPosition.x != 0 || t.localPosition.y != 0) screen.Append(" at (" + F(t.localPosition.x) + ", " + F(t.localPosition.y) + ")");
            if (t.localRotation.eulerAngles.z != 0) screen.Append(" turned " + F(t.localRotation.eulerAngles.z));
            screen.AppendLine();
            for (int i = 0; i < t.childCount; i++) Line(t.GetChild(i), depth + 1);
        }
        foreach (var root in Engine.scene.ToArray()) Line(root.transform, 0);
        return screen.ToString();
    }

    /// <summary>
    /// Up to two decimals, trailing zeros dropped, with a point as the mark: 45 prints as 45, 0.5
    /// as 0.5 and 0.333 as 0.33.
    /// </summary>
    static string F(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0)
    {
        // Every object gets a RectTransform and joins the scene roots; SetParent then moves it
        // under the parent, and the position is set afterwards as a local one.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector2(x, y);
        return go;
    }

    static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component, new() =>
        Obj(name, parent, x, y).AddComponent<T>();

    static GameObject Button(string name, Transform parent, Action onClick)
    {
        var go = Obj(name, parent);
        // Registering is all a button needs: Run calls the action when the object is clicked while
        // active.
        buttons[go] = onClick;
        return go;
    }

    static GameObject Menu()
    {
        var root = Obj("choosep", null);
        var page = root.AddComponent<pageTxt>();
        page.mytxt = Add<Text>("page", root.transform);
        choosepage Choose(GameObject go, int funcnum)
        {
            var choose = go.AddComponent<choosepage>();
            choose.myfuncnum = funcnum;
            choose.myParaPageTxt = page;
            choose.meobj = root;
            return choose;
        }
        page.leftbtn = Obj("prev", root.transform);
        page.rightbtn = Obj("next", root.transform);
        // prev and next step the page by -1 and 1.
        buttons[page.leftbtn] = Choose(page.leftbtn, -1).choosefunc;
        buttons[page.rightbtn] = Choose(page.rightbtn, 1).choosefunc;
        page.paraChoosePage = new choosepage[15];
        page.imagearr = new Image[30];
        // Fifteen level buttons, btn1 to btn15, take funcnum 1 to 15; button i+1 owns imagearr[2i]
        // for tens and imagearr[2i+1] for ones, so btn3 holds slots 4 and 5 of the 30.
        for (int i = 0; i < 15; i++)
        {
            var level = Obj("btn" + (i + 1), root.transform);
            var choose = page.paraChoosePage[i] = Choose(level, i + 1);
            buttons[level] = choose.chooselevel;
            page.imagearr[i * 2] = Add<Image>("tens", level.transform);
            page.imagearr[i * 2 + 1] = Add<Image>("ones", level.transform);
            choose.stars = new[] { 1, 2, 3 }.Select(s => Obj("star" + s, level.transform)).ToArray();
        }
        return root;
    }

    static GameObject Story()
    {
        var root = Obj("storypad", null);
        var story = Add<storypad>("story", root.transform);
        // Clicking the story object calls playstory; its four pictures are its children.
        story.storyarr = new[] { 1, 2, 3, 4 }.Select(i => Add<Image>("picture" + i, story.transform)).ToArray();
        buttons[story.gameObject] = story.playstory;
        return root;
    }

    // The pause, win and lose panels: a pausefunc that removes the panel, with its buttons.
    static GameObject Panel(string name, bool back = false)
    {
        var root = Obj(name, null);
        var pause = root.AddComponent<pausefunc>();
        pause.fatherobj = root;
        Button("menu", root.transform, pause.menufunc);
        // Only the pause panel is built with back set, so only it gets a back button.
        if (back) Button("back", root.transform, pause.backfunc);
        return root;
    }

    static GameObject Win()
    {
        var root = Panel("winpanel");
        var points = root.AddComponent<setpoints>();
        // The order starpoints, arrowpoints, totalpoints is the order of txtarr.
        points.txtarr = new[] { "starpoints", "arrowpoints", "totalpoints" }.Select(n => Add<Text>(n, root.transform)).ToArray();
        points.stars = new[] { 1, 2, 3 }.Select(s => Obj("star" + s, root.transform)).ToArray();
        return root;
    }

    // One placeholder layout for every level.
    static GameObject Level(string name)
    {
        var root = Obj(name, null);
        root.tag = "level";
        var r = root.transform;
        var t = Add<throws>("touch", r);
        t.fatherobj = root;
        // Every level has 8 arrows and the thresholds 1100 and 1600 for two and three stars;
        // colorsTotalNum counts the stars of each colour built below: two of colour 0, two of 1,
        // one of 2, one of 3.
        t.arrownum = 8;
        t.star2points = 1100;
        t.star3points = 1600;
        t.colorsTotalNum = new[] { 2, 2, 1, 1 };
        t.colorrandarr = new List<int> { 0, 1, 2, 3 };
        t.man = Obj("man", r, -680, -260).transform;
        t.bigammo = Add<Image>("bigammo", r, -620, -260);
        t.littleammo = Add<Image>("ammo", r, -700, 400);
        t.arrow3 = Add<Image>("nextammo", r, -600, 400);
        t.arrowtxt = Add<Text>("left", r, -400, 400);
        t.pointstxt = Add<Text>("points", r, 0, 400);
        t.arrow = Obj("aim", r);
        t.arrow2 = Obj("power", r);
        t.arrowtip = Obj("arrowtip", r, -620, -160);
        // Five fire objects, each with Animation and Image, shared by every arrow built below.
        var fires = new[] { 1, 2, 3, 4, 5 }.Select(i => Add<Animation>("fire" + i, r)).ToArray();
        foreach (var fire in fires) fire.gameObject.AddComponent<Image>();
        arrowme Arrow(string arrowName, bool sanarrow)
        {
            var go = Obj(arrowName, r);
            go.tag = "arrow";
            go.AddComponent<Image>();
            go.AddComponent<Collider2D>();
            var arrow = go.AddComponent<arrowme>();
            arrow.myrigid = go.AddComponent<Rigidbody2D>();
            arrow.parathrow = t;
            arrow.fires = fires;
            arrow.sanarrow = sanarrow;
            // holebtn has one slot for each of the two holes built below.
            arrow.holebtn = new bool[2];
            // The main arrow starts active and the split arrows hidden; each has a collider, which
            // hit commands hand to the other side, and a body the engine moves each frame.
            go.SetActive(!sanarrow);
            return arrow;
        }
        t.arrowme1 = Arrow("arrow", false);
        // me and myrigid point at the main arrow, while arrowArr keeps only the bodies of split1
        // to split3.
        t.me = t.arrowme1.gameObject;
        t.myrigid = t.arrowme1.myrigid;
        t.arrowArr = new[] { 1, 2, 3 }.Select(i => Arrow("split" + i, true).myrigid).ToArray();
        t.aimarr = Enumerable.Range(1, 10).Select(i => Add<Image>("dot" + i, r).transform).ToArray();
        // Cloud i sits at x = -500 + 250 * i, from -250 for cloud1 to 750 for cloud5.
        t.clouds = new[] { 1, 2, 3, 4, 5 }.Select(i => Add<Image>("cloud" + i, r, -500 + 250 * i, 300)).ToArray();
        // Each star is a name, a colour index and an x and y position.
        var stars = new[] { ("yellow1", 0, 100, 200), ("yellow2", 0, 400, -100), ("red1", 1, 200, 0), ("red2", 1, 500, 150), ("blue1", 2, 300, 250), ("green1", 3, 600, -200) };
        foreach (var (starName, color, x, y) in stars)
        {
            var go = Obj(starName, r, x, y);
            go.tag = "stars";
            go.AddComponent<star>().num = color;
            go.AddComponent<Collider2D>();
        }
        var ground = Obj("ground", r, 0, -400);
        ground.tag = "ground";
        ground.AddComponent<Collider2D>();
        var balloon = Add<balloonfunc>("balloon", r, -100, -100);
        balloon.forceme = new Vector2(0, 1000);
        balloon.gameObject.AddComponent<Collider2D>();
        holefunc hole1 = Add<holefunc>("hole1", r, -300, 100), hole2 = Add<holefunc>("hole2", r, 300, -250);
        hole2.holenum = 1;
        // The holes point at each other, and hole2 is numbered 1.
        hole1.otherhole = new[] { hole2.gameObject };
        hole2.otherhole = new[] { hole1.gameObject };
        hole1.gameObject.AddComponent<Collider2D>();
        hole2.gameObject.AddComponent<Collider2D>();
        var pause = Add<pausefunc>("pause", r, 700, 400);
        buttons[pause.gameObject] = pause.pausebtn;
        var change = Add<changeArrowFunc>("change", r, -600, 300);
        change.scriThrow = t;
        buttons[change.gameObject] = change.changeFunc;
        var skills = Add<buffFunc>("skills", r, 600, -400);
        // The skills object is both the script's skillBtns and its own broBtns; its three buttons
        // are its children, so while it is hidden they are inactive and cannot be clicked.
        t.skillBtns = skills.broBtns = skills.gameObject;
        skills.myScri = t;
        // skillnum 3 is the one count that the three power-ups share.
        skills.skillnum = 3;
        skills.numTxt = Add<Text>("count", skills.transform);
        Button("split", skills.transform, skills.sanbtn);
        Button("huge", skills.transform, skills.hugebtn);
        Button("super", skills.transform, skills.superbtn);
        var buff = Obj("buff", r, 600, -300);
        t.buffimage = Add<Image>("bufficon", buff.transform);
        // The buff object starts hidden, and with it its child bufficon, the script's buffimage.
        buff.SetActive(false);
        var guide = Add<guidectrl>("guide", r);
        buttons[guide.gameObject] = guide.guideoff;
        return root;
    }
}
