// The host: it plays the engine's part. It builds the scene that the scripts expect, runs frames and
// turns typed commands (one a line on standard input) into clicks, taps and keys. See README.md.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using HighlightingSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    static void Main()
    {
        Start();
        string line;
        // Stops at end of input, where ReadLine gives null, or as soon as Run reports that a frame
        // asked the program to quit.
        while ((line = Console.ReadLine()) != null && Run(line)) { }
    }

    /// <summary>Builds the scene on an empty engine and runs its first frame.</summary>
    public static void Start()
    {
        // Clearing first resets roots, pending destroys, input, prefs, resources, the quit flag
        // and the frame count, so a second Start begins from an empty scene.
        Engine.Clear();
        GameObject cam = Make("Main Camera", typeof(Camera), typeof(ObjScreenToWorld), typeof(CameraControll));
        cam.transform.position = new Vector3(0, 100, 0);
        // MapResponse places a sensor only on a downward ray hit whose transform is named Terrain,
        // so this name must stay as it is.
        GameObject terrain = Make("Terrain", typeof(Collider));
        terrain.transform.position = new Vector3(250, -0.5f, 250);
        terrain.GetComponent<Collider>().size = new Vector3(500, 1, 500);

        // Eight sensor templates, CGQ0 to CGQ7, each with a Top child and a hidden Label child,
        // plus a hidden display twin with the same number under xiaoshebei_Show.
        for (int i = 0; i < 8; i++)
        {
            string sensor = "Models/xiaoshebei/CGQ" + i;
            GameObject model = Make(sensor, typeof(Collider), typeof(Highlighter), typeof(Renderer), typeof(LineRenderer), typeof(LineWave));
            model.tag = "xiaoshebei";
            model.GetComponent<Collider>().size = new Vector3(2, 2, 2);
            MakeTop(sensor);
            Make(sensor + "/Label", typeof(TextMesh)).SetActive(false);
            // The template is switched off only after its children exist; while it is inactive
            // Engine.Frame runs none of its scripts, and MapResponse activates each clone it
            // makes.
            model.SetActive(false);
            Make("Models/xiaoshebei_Show/CGQ" + i, typeof(RoteSheBei)).SetActive(false);
        }
        Make("Models/fangziObj", typeof(Renderer), typeof(LineRenderer), typeof(LineWave)).transform.position = new Vector3(250, 0, 250);
        MakeTop("Models/fangziObj");
        // The door is a child of the house, so its world position is the house's plus (10, 1, 0),
        // that is (260, 1, 250).
        GameObject door = Make("Models/fangziObj/Door", typeof(Collider), typeof(Highlighter));
        door.tag = "men";
        door.transform.localPosition = new Vector3(10, 1, 0);
        door.GetComponent<Collider>().size = new Vector3(2, 2, 1);

        Make("Target", typeof(TargetCantrol));
        GameObject player = Make("Player");
        player.transform.position = new Vector3(0, 1, 0);
        GameObject fire = Make("Fire");
        Make("EventSystem", typeof(EventSystem));
        GameObject mainObj = Make("MainObj", typeof(AudioSource), typeof(UIMenu), typeof(ObjDrawLine), typeof(ProducrtData));
        UIMenu menu = mainObj.GetComponent<UIMenu>();
        menu.MainObj = mainObj;
        menu.Player = player;
        menu.myMusicArray = new[] { new AudioClip { name = "narration" } };

        Load load = Make("Canvas", typeof(Load)).GetComponent<Load>();
        // Add builds missing parents as bare objects, so this first call also creates
        // Canvas/LoadMenu.
        load.BtnStart = Add<Button>("Canvas/LoadMenu/BtnStart");
        load.BtnShuoMing = Add<Button>("Canvas/LoadMenu/BtnShuoMing");
        load.BtnYKLoad = Add<Button>("Canvas/LoadMenu/BtnYKLoad");
        load.BtnPSLoad = Add<Button>("Canvas/LoadMenu/BtnPSLoad");
        load.inputName = Add<InputField>("Canvas/LoadPanel/inputName");
        load.inputPassword = Add<InputField>("Canvas/LoadPanel/inputPassword");
        load.remPasswd = Add<Toggle>("Canvas/LoadPanel/remPasswd");
        load.BtnLoad = Add<Button>("Canvas/LoadPanel/BtnLoad");
        load.BtnCancel = Add<Button>("Canvas/LoadPanel/BtnCancel");
        ((RectTransform)Make("Canvas/Map", typeof(RectTransform), typeof(MapResponse)).transform).sizeDelta = new Vector2(200, 200);

        const string m = "Canvas/MainMenu/";
        Add<Text>(m + "Menu/UserName");
        load.BtnLoadUI = Add<Button>(m + "Menu/BtnLoadUI");
        for (int i = 1; i <= 8; i++) Add<Toggle>(m + "Menu/Togs/Tog" + i);
        Add<Toggle>(m + "TXItem/Tog1");
        MakeDropdown(m + "TXItem/Item1/Dropdown");
        Add<Button>(m + "TXItem/Item2/Yes");
        // The host wires only Item3's button; the Item2 and Item4 buttons get no listener here.
        Add<Button>(m + "TXItem/Item3/Yes").onClick.AddListener(mainObj.GetComponent<ObjDrawLine>().NeteLineForTest);
        Add<Button>(m + "TXItem/Item4/Yes");
        MakeDropdown(m + "CGQItem/CGQXX/Dropdown");
        MakeDropdown(m + "CGQItem/CGQJJ/Dropdown");
        Add<InputField>(m + "CGQItem/TXSL/InputField");
        Add<Button>(m + "CGQItem/FGKZ/BtnClone");
        Add<Button>(m + "CGQItem/FGKZ/BtnCloneAll");
        for (int i = 1; i <= 4; i++) Add<Toggle>(m + "CGQItem/Togs/Tog" + i);
        Add<Button>(m + "CGQItem/BtnSub");
        Make(m + "GGItem/Suc");
        Add<Button>(m + "GGItem/Los/BtnSub");
        // Eight toggles named 0 to 7 under CGQTogs, the same numbers as the sensor templates.
        for (int i = 0; i <= 7; i++) Add<Toggle>(m + "CGQTogs/" + i);
        menu.CGQTogsItem = Find(m + "CGQTogs").transform;
        for (int i = 0; i < 5; i++) Add<Text>(m + "CGQXXX/Texts/Text" + i);
        menu.CGQXXTextItem = Find(m + "CGQXXX/Texts").transform;
        menu.CGQXXXItem = Find(m + "CGQXXX");
        menu.CGQXXXItem.SetActive(false);
        menu.HJMXParentTrans = Make(m + "HJMX/List").transform;
        menu.HJMXItem = MakeItem(m + "HJMX/Item");
        // BtnDW is made after MakeItem, so it sits under the inactive row template and is copied
        // along with the row.
        Make(m + "HJMX/Item/BtnDW", typeof(Button), typeof(LevelButtonEvent));
        Add<Button>(m + "HJMX/BtnCKQBXX").onClick.AddListener(menu.BtnCKQBXXClick);
        menu.TimeText = Add<Text>(m + "SYBG/Time");
        menu.CGQText = Add<Text>(m + "SYBG/CGQ");
        menu.CGQSocreText = Add<Text>(m + "SYBG/CGQScore");
        menu.HJDJScoreText = Add<Text>(m + "SYBG/HJDJScore");
        menu.ScoreText = Add<Text>(m + "SYBG/Score");
        menu.SYBGParentTrans = Make(m + "SYBG/List");
        menu.SYBGItem = MakeItem(m + "SYBG/Item");
        menu.pointCountText = Add<Text>(m + "PointCount");
        Add<Button>(m + "BtnCloseTogs").onClick.AddListener(menu.CloseALLCGQXZTogs);

        // Host.Find also sees inactive objects, so the panels can be found and then switched off
        // here, leaving LoadMenu and Map as the active parts of Canvas.
        load.LoadMenu = Find("Canvas/LoadMenu");
        load.LoadPanel = Find("Canvas/LoadPanel");
        load.LoadPanel.SetActive(false);
        // Load and UIMenu share the same MainMenu object.
        load.MainMenu = menu.MainMenu = Find("Canvas/MainMenu");
        load.MainMenu.SetActive(false);
        load.ModelCam = cam;
        load.FireObj = fire;

        // Resources.Load finds these materials only under these keys; any other key gives null.
        Resources.Add("blue", new Material { name = "blue", color = Color.blue });
        Resources.Add("green", new Material { name = "green", color = Color.green });
        Resources.Add("red", new Material { name = "red", color = Color.red });
        // This first frame calls Awake and Start on every active behaviour, so singletons such as
        // MapResponse.Instance are set before the first command arrives.
        Engine.Frame();
    }

    /// <summary>An object at a path of names; missing parents are made too.</summary>
    static GameObject Make(string path, params Type[] components)
    {
        int cut = path.LastIndexOf('/');
        GameObject go = new GameObject(path.Substring(cut + 1), components);
        // For "Canvas/LoadMenu/BtnStart", cut is 15, the object is named BtnStart, and
        // Canvas/LoadMenu is found, or else made the same way, recursively up to a root; a path
        // without a slash stays a root. The new object starts as a root until setting its parent
        // moves it. A new object is made even when one already exists at the path, and Find then
        // returns the first of the namesakes.
        if (cut > 0) go.transform.parent = (Find(path.Substring(0, cut)) ?? Make(path.Substring(0, cut))).transform;
        return go;
    }

    static T Add<T>(string path) where T : Component => Make(path, typeof(T)).GetComponent<T>();

    /// <summary>
    /// A Top child 5 units above its parent, with the same renderers and LineWave as the sensors.
    /// </summary>
    static void MakeTop(string path) => Make(path + "/Top", typeof(Renderer), typeof(LineRenderer), typeof(LineWave)).transform.localPosition = new Vector3(0, 5, 0);

    /// <summary>
    /// The Label text child becomes the dropdown's caption.
    /// </summary>
    static void MakeDropdown(string path) => Add<Dropdown>(path).captionText = Add<Text>(path + "/Label");

    /// <summary>An inactive list row with the Texts Num and Name.</summary>
    static GameObject MakeItem(string path)
    {
        // Making the Num child also makes the row itself as a bare parent, which is then found and
        // switched off for use as a template.
        Add<Text>(path + "/Num");
        Add<Text>(path + "/Name");
        GameObject item = Find(path);
        item.SetActive(false);
        return item;
    }

    /// <summary>Names from a root, split by "/"; "#n" is the n-th child. Inactive objects too.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        // Only the first root with a matching name is searched.
        Transform t = Engine.roots.FirstOrDefault(g => g.name == parts[0])?.transform;
        foreach (string part in parts.Skip(1))
        {
            if (t is null) return null;
            // Plain names go through Transform.Find, which includes inactive children. "#3" takes
            // the fourth child in creation order, an index past the end gives null, and a
            // non-number after # throws.
            if (!part.StartsWith("#")) t = t.Find(part);
            else t = int.Parse(part.Substring(1)) is int n && n < t.childCount ? t.GetChild(n) : null;
        }
        return t?.gameObject;
    }

    /// <summary>Runs one command and then its frames; false once the program quits.</summary>
    public static bool Run(string line)
    {
        // Empty entries are dropped, so a run of spaces counts as one separator.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped without running a frame.
        if (a.Length == 0 || a[0].StartsWith("#")) return true;
        // For show, the path is everything after the word, so names containing spaces still work;
        // other commands take the second word, or an empty path when there is none.
        string path = a[0] == "show" ? line.Trim().Substring(4).Trim() : a.Length > 1 ? a[1] : "";
        GameObject go = Find(path);
        // Only these five commands need an object, and a missing one ends the command before any
        // frame runs; tap, key and wait ignore go.
        if (go == null && new[] { "click", "type", "toggle", "choose", "show" }.Contains(a[0]))
        {
            Console.WriteLine("no object at " + path);
            return true;
        }
        // Every command that reaches the end of the switch runs at least this one frame, so its
        // effects appear before the next line is read.
        int frames = 1;
        switch (a[0])
        {
            // With two numbers after the path, every pointer-click handler on the object gets that
            // screen point; for "click Canvas/Map 120 80", MapResponse measures it from the map's
            // position.
            case "click" when a.Length > 3:
                foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
                    handler.OnPointerClick(new PointerEventData { position = new Vector2(Number(a[2]), Number(a[3])) });
                break;
            case "click":
                go.GetComponent<Button>().onClick.Invoke();
                break;
            // The words after the path are rejoined with single spaces, so "type
            // Canvas/LoadPanel/inputName a  b" sets "a b"; onEndEdit then fires as if editing had
            // ended.
            case "type":
                InputField field = go.GetComponent<InputField>();
                field.text = string.Join(" ", a.Skip(2));
                field.onEndEdit.Invoke(field.text);
                break;
            case "toggle":
                // Only the word on switches it on; any other word switches it off.
                go.GetComponent<Toggle>().isOn = a[2] == "on";
                break;
            case "choose":
                go.GetComponent<Dropdown>().value = int.Parse(a[2]);
                break;
            case "tap":
                // Here a[1] and a[2] are screen coordinates, not a path, and the button counts as
                // pressed during the next frame only.
                Input.Tap(Number(a[1]), Number(a[2]));
                break;
            case "key":
                // The key name is matched without regard to case. "key UpArrow 10" makes the key
                // count as newly pressed in the first frame, holds it for ten, and runs ten
                // frames, so the hold ends with the command; an enabled CameraControll moves 50 ×
                // 0.02 = 1 unit a frame, 10 units in all.
                frames = a.Length > 2 ? int.Parse(a[2]) : 1;
                Input.Press(Enum.Parse<KeyCode>(a[1], true), frames);
                break;
            case "wait":
                // Runs that many frames with no new input; 0 runs none.
                frames = int.Parse(a[1]);
                break;
            case "show":
                // show prints the state at once and runs no frame.
                Show(go);
                return true;
            default:
                Console.WriteLine("unknown command: " + line);
                return true;
        }
        // Frames stop early once a script calls Application.Quit, and returning false then ends
        // Main's loop.
        for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.Frame();
        return !Application.quitRequested;
    }

    /// <summary>
    /// The invariant culture reads "1.5" as one and a half, whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Prints active, position, rotation and each component's public fields and values.</summary>
    static void Show(GameObject go)
    {
        // The position is in world space; the rotation is the local Euler angles.
        Console.WriteLine($"{go.name} active={go.activeSelf} position={go.transform.position} rotation={go.transform.localEulerAngles}");
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Lists public fields and properties but leaves out those declared on Component and
            // Object, indexers, events, and material, because reading material on a Renderer would
            // replace the shared material with a private copy.
            var values = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => (f.Name, Value: f.GetValue(c)))
                .Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.Name != "material" && p.GetIndexParameters().Length == 0)
                    .Select(p => (p.Name, Value: p.GetValue(c))))
                .Where(v => !(v.Value is UnityEventBase));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values.Select(v => v.Name + "=" + Format(v.Value))));
        }
    }

    /// <summary>
    /// The order of the cases matters. Strings come before IEnumerable, so they are not printed
    /// character by character, and dictionaries come before other collections. A destroyed engine
    /// object compares equal to null, so it prints as null before its name is read. Collections are
    /// formatted element by element, recursively, and numbers use the invariant culture.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        string s => s,
        UnityEngine.Object o when o == null => "null",
        GameObject or Component => ((UnityEngine.Object)value).name,
        IDictionary d => "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => Format(k) + ": " + Format(d[k]))) + "}",
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };
}
