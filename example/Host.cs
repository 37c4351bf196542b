// The host: does Unity's part for the game's scripts on the engine stand-in. It builds the kept
// managers once, registers a builder for each scene, loads MenuScene, then reads commands:
//   Type.Method [args]  calls that public method (or engine message) on the live component of that
//                       type, or that public static method of the game or a service
//   Type.Member         prints that field or property
//   wait N              runs N seconds of frames
//   show                prints the visible objects with their texts, images and buttons
//   prefs               prints PlayerPrefs
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Covers public and non-public, instance and static members. The method search narrows this
    /// down again, but field and property reads keep it in full, so printing can reach private
    /// state that calling cannot.
    /// </summary>
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    /// <summary>
    /// Non-public instance methods that may still be called because the engine itself sends them.
    /// For example, "gameConfigs.OnApplicationPause true" reaches that private handler.
    /// </summary>
    static readonly string[] EngineMessages = { "OnMouseDown", "OnApplicationPause" };

    public static void Main()
    {
        // Runs before any command is read, so the kept managers and MenuScene already exist;
        // reading stops when input ends and ReadLine returns null.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
    }

    public static void Start()
    {
        // Every builder is registered before the first load, so a scene that a game script later
        // loads by one of these names has a builder to run.
        EngineHost.RegisterScene("MenuScene", BuildMenuScene);
        EngineHost.RegisterScene("LoadingScene", BuildLoadingScene);
        EngineHost.RegisterScene("TrainSelection", BuildTrainSelection);
        // LevelSelection gets nothing but an AllLevelsData object.
        EngineHost.RegisterScene("LevelSelection", () => Add<AllLevelsData>(new GameObject("AllLevelsData")));
        // The kept managers are built before the first scene, so the menu's scripts find them
        // already present.
        EngineHost.Build(BuildManagers);
        EngineHost.LoadScene("MenuScene");
    }

    static void BuildManagers()
    {
        var managers = new GameObject("Managers");
        // All managers share this one object, which is why ExternalInterfaceHandler's
        // GetComponent<CBMessages>() finds the CBMessages added below.
        Object.DontDestroyOnLoad(managers);
        Add<ExternalInterfaceHandler>(managers);
        // Wire has already filled _clickSound with a new AudioSource object; it is renamed only so
        // it reads clearly in the output.
        Add<SoundController>(managers)._clickSound.name = "ButtonClick";
        var configs = Add<gameConfigs>(managers);
        // The wheel object came from Wire's recursive filling of _asyncLoader. It gets an Image
        // and starts hidden until the loader shows it.
        configs._asyncLoader.wheel.AddComponent<Image>();
        configs._asyncLoader.wheel.SetActive(false);
        Add<FBMainMenu>(managers);
        Add<languageSetup>(managers);
        Add<AchievementsHandler>(managers);
        Add<PushNotificator>(managers);
        // Added after PushNotificator so that PushNotificator has already subscribed when this
        // component's Start raises the tester event.
        Add<GameConfigs2015>(managers);
        Add<CBMessages>(managers);
        Add<PlusButtonsAPIExample>(managers);
    }

    static void BuildMenuScene()
    {
        // Wiring MenuPageHandler builds its whole tree at once: the camera script, the pages and
        // twenty-element sprite arrays.
        var menu = Add<MenuPageHandler>(new GameObject("MenuPage"));
        // Only the first two of the twenty wired sprites are renamed, which is enough for show to
        // print the state that a texture change selects.
        Rename(menu._SoundSpr, "SoundOn", "SoundOff");
        Rename(menu._GPGSSpr, "SignedOut", "SignedIn");
        menu._cameraScr._fadePanel.AddComponent<Image>();
        menu._cameraScr._fadePanel.SetActive(false);

        // The labels are made children of the page's object, so OnScreen hides them whenever a
        // disabled Canvas sits on that object or above it.
        var page = menu._MenuPage.gameObject;
        Label(page, "Play", 40, true).AddComponent<OnMouseDownEffect>().scale = true;
        Label(page, "Settings", 40, false).AddComponent<ScaleObjDelay>()._delay = 1;
        Label(page, "Store", 40, false).AddComponent<ScaleObj>();
        Label(page, "MoreGames", 30, false);
        Add<setLanguageImg>(Child(page, "logo")).gameObject.AddComponent<SpriteRenderer>();
        Add<FBLoginButton>(Child(page, "FBLoginButton"));
        Add<PingPong>(Child(page, "NoAdsPulse")).gameObject.AddComponent<Image>();
        var title = Child(page, "ArabicTitle");
        title.AddComponent<TextMesh>();
        // Set after Add because Wire has just set every null string field to empty.
        Add<Fix3dTextCS>(title).text = "قطار 2016";
        var hint = Child(page, "ArabicHint");
        hint.AddComponent<GUIText>();
        Add<FixGUITextCS>(hint).text = "اضغط للعب";
        var example = Child(page, "ArabicExample");
        example.AddComponent<Text>();
        Add<SetArabicTextExample>(example).text = "مَرحبا 3";

        // The image sits under the exit popup, so it disappears with that page, and
        // ExitPageImage's Update turns its Image on or off each frame.
        var exitImage = Add<ExitPageImage>(Child(menu._ExitPopUp.gameObject, "MoreGamesImage"));
        exitImage.gameObject.AddComponent<Image>();

        var store = Add<StorePage>(menu._StorePage.gameObject);
        // Names the first ten buttons by product; any further button gets a numbered name, so
        // index 10 becomes "Buy11".
        string[] products = { "Buy1", "Buy2", "Buy3", "Buy4", "Buy5", "Buy6", "NoAds", "UnlockAllLevels", "UnlockAllTrains", "UnlockAllLevelsAndTrains" };
        for (int i = 0; i < store.BuyBtns.Length; i++)
        {
            // BuyBtns holds twenty objects when Wire filled it; the indexes 6 to 9 used below need
            // at least ten.
            store.BuyBtns[i].name = i < products.Length ? products[i] : "Buy" + (i + 1);
            store.BuyBtns[i].AddComponent<Image>();
            store.BuyBtns[i].AddComponent<Button>();
            store.BuyBtns[i].AddComponent<Text>().text = "Buy";
        }
        // Added with plain AddComponent and not Add, so its four Button fields are not filled with
        // new objects. They are pointed at the store's own NoAds and unlock buttons instead.
        var shop = menu._StorePage.gameObject.AddComponent<ButtonVisibilityForShopAndChangeText>();
        shop._NoAdsButton = store.BuyBtns[6].GetComponent<Button>();
        shop._UnlockAllLevelsButton = store.BuyBtns[7].GetComponent<Button>();
        shop._UnlockAllTrainsButton = store.BuyBtns[8].GetComponent<Button>();
        shop._UnlockAllLevelsAndTrainsButton = store.BuyBtns[9].GetComponent<Button>();
    }

    static void BuildLoadingScene()
    {
        var loading = Add<LoadingPage>(new GameObject("LoadingPage"));
        // Facts is read by reflection because it need not be public. Each fact object gets its
        // text, with an empty one past the end of the list, and starts hidden.
        var facts = (string[])typeof(LoadingPage).GetField("Facts", Members).GetValue(loading);
        for (int i = 0; i < loading.allFacts.Length; i++)
        {
            loading.allFacts[i].AddComponent<Text>().text = i < facts.Length ? facts[i] : string.Empty;
            loading.allFacts[i].SetActive(false);
        }
    }

    static void BuildTrainSelection()
    {
        var trains = Add<TrainSelectionHandler>(new GameObject("TrainSelection"));
        // Disabled so the base does not turn on its own until something enables it.
        trains._CenterRotatingBase.gameObject.AddComponent<CenterBaseRotation>().enabled = false;
        trains._cameraScr._fadePanel.AddComponent<Image>();
        trains._cameraScr._fadePanel.SetActive(false);
        Add<FBLoginButton>(Child(trains._trainselectionpage, "FBLoginButton"));
        // Here the shop is wired with Add, so each of its four buttons is a new object made by
        // Make. Each gets a Text so that ShowBought can relabel it.
        var shop = Add<ButtonVisibilityForShopAndChangeText>(Child(trains._Shoppage, "ShopCanvas"));
        foreach (var button in new[] { shop._NoAdsButton, shop._UnlockAllLevelsButton, shop._UnlockAllTrainsButton, shop._UnlockAllLevelsAndTrainsButton })
            button.gameObject.AddComponent<Text>().text = "Buy";
    }

    /// <summary>A button with a localised label, named after its text key.</summary>
    static GameObject Label(GameObject parent, string key, int fontSize, bool isButton)
    {
        var go = Child(parent, key);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        go.AddComponent<Text>();
        // The Image, Button and Text are added first so they are already there when
        // setLanguageText looks them up.
        var label = Add<setLanguageText>(go);
        label.txtFontSize = fontSize;
        label.isButton = isButton;
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        // Setting the parent is what lets OnScreen walk up to the page's canvases.
        go.transform.parent = parent.transform;
        return go;
    }

    static void Rename(Sprite[] sprites, params string[] names)
    {
        // Only as many sprites are renamed as names are given; the rest keep Wire's names, such as
        // "_SoundSpr5".
        for (int i = 0; i < names.Length; i++) sprites[i].name = names[i];
    }

    /// <summary>Adds a script and fills its empty serialised fields, as Unity does from a scene file.</summary>
    static T Add<T>(GameObject go) where T : Component
    {
        var script = go.AddComponent<T>();
        // Wired after the component exists, so the fields it fills already hold any values set by
        // field initialisers.
        Wire(script);
        return script;
    }

    /// <summary>
    /// Each empty serialised field of the game's own scripts gets a new object with a parent of its
    /// own (an array, twenty), with the components the scripts look up on it: a Button on an Image, a
    /// Canvas on a page. A string field starts empty, as Unity's serialiser leaves it.
    /// </summary>
    static void Wire(Component script)
    {
        // Only the game's own scripts are wired; engine components such as Image are left as they
        // come.
        if (script.GetType().Assembly != typeof(MenuPageHandler).Assembly) return;
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            // Skips private fields without SerializeField and any field already set. For example,
            // _boughtText keeps "Purchased" and _time keeps 0.25.
            if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null || field.GetValue(script) != null) continue;
            var type = field.FieldType;
            if (type == typeof(string)) field.SetValue(script, string.Empty);
            else if (type.IsArray && IsSceneObject(type.GetElementType()))
            {
                // Array elements are named after the field plus an index, so _buttons becomes
                // _buttons0 to _buttons19.
                var array = Array.CreateInstance(type.GetElementType(), 20);
                for (int i = 0; i < array.Length; i++) array.SetValue(Make(type.GetElementType(), script, field.Name + i), i);
                field.SetValue(script, array);
            }
            else if (IsSceneObject(type)) field.SetValue(script, Make(type, script, field.Name));
        }
    }

    static bool IsSceneObject(Type type)
    {
        return type == typeof(GameObject) || type == typeof(Sprite) || type == typeof(Font) || typeof(Component).IsAssignableFrom(type);
    }

    static object Make(Type type, Component owner, string name)
    {
        // Sprites and fonts are plain named assets with no GameObject behind them.
        if (type == typeof(Sprite)) return new Sprite { name = name };
        if (type == typeof(Font)) return new Font { name = name };
        var go = new GameObject(name);
        // A GameObject or Transform field gets a bare object; any other component type is added to
        // the new object.
        Component component = type == typeof(GameObject) || type == typeof(Transform) ? null : go.AddComponent(type);
        if (component is Image) go.AddComponent<Button>();
        if (component is ButtonAnims) go.AddComponent<Canvas>();
        // Each made object gets its own holder under the owner, so a script reading
        // transform.parent sees the holder and not the owner.
        var holder = new GameObject(name + "Parent");
        holder.transform.parent = owner.transform;
        go.transform.parent = holder.transform;
        // Recursion fills the new component's own fields too, so a wired page's buttons are built
        // as well.
        if (component) Wire(component);
        return type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (object)component;
    }

    public static void Execute(string line)
    {
        // A null separator splits on any whitespace, and runs of spaces give no empty words.
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with "#" are skipped without being echoed.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        Console.WriteLine("> " + line.Trim());
        try
        {
            // The invariant culture makes "wait 0.5" parse the same on every system locale.
            if (words[0] == "wait") EngineHost.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
            else if (words[0] == "show") Show();
            else if (words[0] == "prefs") foreach (var p in PlayerPrefs.Entries) Console.WriteLine(p.Key + " = " + p.Value);
            else Call(words[0], words.Skip(1).ToArray());
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside an invoked game method arrives wrapped; only that inner
            // exception is recorded in EngineHost.Errors. Parse and lookup errors below are just
            // printed.
            EngineHost.Errors.Add(e.InnerException);
            Console.WriteLine("ERROR: " + e.InnerException.Message);
        }
        catch (Exception e)
        {
            Console.WriteLine("ERROR: " + e.Message);
        }
    }

    static void Call(string target, string[] args)
    {
        // Splitting at the last dot keeps namespaced type names whole;
        // "UnityEngine.PlayerPrefs.Entries" gives type "UnityEngine.PlayerPrefs".
        int dot = target.LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("Unknown command '" + target + "'");
        string typeName = target.Substring(0, dot), memberName = target.Substring(dot + 1);
        // The type name must be a full name, and the first assembly that knows it wins.
        var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null)
            ?? throw new ArgumentException("Unknown type " + typeName);
        // Only components have a live instance, the first one found; for other types only static
        // members can be used.
        object live = typeof(Component).IsAssignableFrom(type) ? Object.FindObjectsOfType(type).FirstOrDefault() : null;

        // What Unity or a service could call: a public method (a click), a message the engine sends, or a
        // public static outside the engine (a service's message). PlayerPrefs and private methods stay out of reach.
        var method = type.GetMethods(Members).FirstOrDefault(m => m.Name == memberName
            && (m.IsStatic ? m.IsPublic && type.Namespace != "UnityEngine" : m.IsPublic || EngineMessages.Contains(m.Name))
            && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && args.Length <= m.GetParameters().Length);
        // No method matched by name, visibility and argument count, so the member is read instead
        // and any arguments are ignored. A method with one required and one optional parameter
        // matches one or two arguments.
        if (method == null)
        {
            var field = type.GetField(memberName, Members);
            var property = type.GetProperty(memberName, Members);
            if (field == null && property == null) throw new ArgumentException("No " + memberName + " on " + typeName + " taking " + args.Length + " argument(s)");
            // A static field is read without an instance, while a property is always read from the
            // live object.
            var value = field != null ? field.GetValue(field.IsStatic ? null : live) : property.GetValue(live);
            // Collections other than strings print their items joined by commas.
            Console.WriteLine(target + " = " + (value is System.Collections.IEnumerable items && !(value is string)
                ? string.Join(", ", items.Cast<object>()) : value));
            return;
        }
        if (!method.IsStatic && live == null) throw new ArgumentException("No live " + typeName);
        var parameters = method.GetParameters();
        // Missing trailing arguments take the parameter's default value; for example,
        // "SoundController.ChangeSoundState" runs with none.
        var values = parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        var result = method.Invoke(method.IsStatic ? null : live, values);
        // Void methods print nothing beyond the echoed command.
        if (method.ReturnType != typeof(void)) Console.WriteLine(target + " returned " + result);
    }

    static object Convert(string text, Type type)
    {
        // Enum values are matched by name without regard to case, so "removeads" gives
        // eBUTTON_CALL_STATE.RemoveAds. Other values use invariant ChangeType, so "true" and "3"
        // parse.
        if (type.IsEnum) return Enum.Parse(type, text, true);
        return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>What the player sees: objects under no switched-off canvas, with their texts, images and buttons.</summary>
    static void Show()
    {
        // Objects are printed in the order EngineHost.Objects lists them.
        foreach (var go in EngineHost.Objects.Where(OnScreen))
        {
            var parts = new List<string>();
            var text = go.GetComponent<Text>();
            // Newlines are escaped so each object stays on one output line; the font and size
            // appear only when a font is set.
            if (text && text.enabled && !string.IsNullOrEmpty(text.text)) parts.Add("text \"" + text.text.Replace("\n", "\\n") + "\"" + (text.font ? " (" + text.font.name + ", " + text.fontSize + ")" : ""));
            var mesh = go.GetComponent<TextMesh>();
            if (mesh) parts.Add("text \"" + mesh.text + "\"");
            var guiText = go.GetComponent<GUIText>();
            if (guiText) parts.Add("text \"" + guiText.text + "\"");
            var image = go.GetComponent<Image>();
            // The fill amount is printed only when the image is less than fully filled.
            if (image && image.enabled) parts.Add("image" + (image.sprite ? " " + image.sprite.name : "") + (image.fillAmount < 1 ? " filled " + image.fillAmount : ""));
            var sprite = go.GetComponent<SpriteRenderer>();
            if (sprite) parts.Add("sprite " + (sprite.sprite ? sprite.sprite.name : "none"));
            var button = go.GetComponent<Button>();
            if (button) parts.Add(button.interactable ? "button" : "button (not interactable)");
            // Objects with nothing visible to report are left out.
            if (parts.Count > 0) Console.WriteLine("  " + go.name + ": " + string.Join(", ", parts));
        }
    }

    static bool OnScreen(GameObject go)
    {
        // Walks from the object up to the root; a disabled Canvas anywhere on that path hides the
        // object.
        for (var t = go.transform; t; t = t.parent)
        {
            var canvas = t.GetComponent<Canvas>();
            if (canvas && !canvas.enabled) return false;
        }
        return true;
    }
}
