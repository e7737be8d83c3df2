// The host's part, as the Unity scene and engine play it: builds the fish-tank scene in code, turns
// typed commands into button presses, runs the frames and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// Owns every object of one run by name, plus the commands that drive it. The constructor wires the
/// scene, Run advances it, and Show reads state back from the same objects. The engine's object and
/// script lists are static and the constructor resets them, so the scripts of an older Scene no
/// longer run in frames.
/// </summary>
public class Scene
{
    /// <summary>
    /// Game time added per frame, so waiting N seconds takes N / 0.02 frames: wait 30 runs 1500
    /// frames.
    /// </summary>
    public const float FrameStep = 0.02f;
    /// <summary>
    /// Each button press is followed by 0.1 s of frames, so that what it starts has shown.
    /// </summary>
    private const int FramesPerPress = 5;

    /// <summary>
    /// Every object made by Make, whether here or by Add for a script field, keyed by name; a later
    /// object of the same name replaces the entry. Show indexes it by fixed names such as
    /// lightGlobal or particleSystem, which exist only if some added script has a field of that
    /// name, otherwise the lookup throws.
    /// </summary>
    private readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    private readonly Dictionary<string, Action> commands;

    /// <summary>
    /// Starts a new run of the app: builds the scene and runs the frames of its first press.
    /// </summary>
    public Scene()
    {
        // Must come before any object is made: it empties the engine's object and script lists and
        // clears the quit flag, so a second Scene in one process starts from nothing.
        PlayerLoop.Reset();
        // The inner Make runs first, so each menu exists before its content is made as its child,
        // and the content's activeInHierarchy turns false whenever the menu is hidden. Made ahead
        // of the managers so that Add hands the scripts these objects rather than bare new ones.
        Make(objects, "PauseMenuUIContent", null, Make(objects, "PauseMenuUI", typeof(Animator)));
        Make(objects, "TipsMenuUIContent", null, Make(objects, "TipsMenuUI", typeof(Animator)));
        // Show reads this object's SpriteRenderer, so it is made with one here rather than left to
        // Add, which gives a GameObject field an object without components.
        Make(objects, "grassBackground", typeof(SpriteRenderer));

        // Each Add attaches the script and sends Awake at once, then fills its fields; Start waits
        // for the first frame, by which time every object below exists.
        Manager_Clock clock = Add<Manager_Clock>(Make(objects, "Manager_Clock"));
        // Registered under clock24 before Manager_Display is added, so Add finds it by that field
        // name. Each group is name:texts; for example, Hour:firstHour,secondHour makes an Hour
        // child with two text children.
        objects["clock24"] = Timer<Timer24>("Hour:firstHour,secondHour Separator:seperator Minute:firstMinute,secondMinute "
            + "Second:secondText SecondWithDate:secondTextWithDate,dateText,weekdayText padAndPcDate:padDateText,padWeekdayText");
        objects["clock12"] = Timer<Timer12>("Hour:firstHour,secondHour Separator:seperator Minute:firstMinute,secondMinute "
            + "AMPMText:ampmText,secondText AMPMTextWithDate:ampmTextWithDate,secondTextWithDate,dateText,weekdayText PadAndPcDate:padDateText,padWeekdayText");
        // Added only after both timers exist, so its clock24 and clock12 fields receive them.
        Manager_Display display = Add<Manager_Display>(Make(objects, "Manager_Display"));
        Add<Manager_Light>(Make(objects, "Manager_Light"));
        Manager_Language language = Add<Manager_Language>(Make(objects, "Manager_Language"));
        Manager_Setting setting = Add<Manager_Setting>(Make(objects, "Manager_Setting"));
        Manager_Sound sound = Add<Manager_Sound>(Make(objects, "Manager_Sound"));
        Manager_WindowSize window = Add<Manager_WindowSize>(Make(objects, "Manager_WindowSize"));
        Manager_Fish fish = Add<Manager_Fish>(Make(objects, "Manager_Fish"));
        Add<ParticleControl>(Make(objects, "ParticleControl"));

        // setting, close and quit invoke the button's onClick listeners, so they do whatever the
        // scripts registered there; every other command calls a script method directly.
        commands = new Dictionary<string, Action>
        {
            ["setting"] = () => Press("SettingButton"),
            ["close"] = () => Press("CloseButton"),
            ["quit"] = () => Press("QuitApplicationButton"),
            ["ok"] = setting.OnCloseTipsButtonPress,
            ["second"] = clock.ShowSecond,
            ["date"] = clock.ShowDate,
            ["12"] = display.SwitchTime24,
            ["clock"] = display.SwitchDisplayClock,
            ["cn"] = language.SetAllWordsToChinese,
            ["en"] = language.SetAllWordsToEnglish,
            ["sound"] = sound.OnButtonPress,
            ["small"] = window.SetSmallWindow,
            ["medium"] = window.SetMediumWindow,
            ["large"] = window.SetLargeWindow,
            ["fish grey"] = fish.ShowGreyFish,
            ["fish cranberry"] = fish.ShowCranberryFish,
            ["fish gold"] = fish.ShowGoldFish,
            ["fish white"] = fish.ShowWhiteFish,
            ["fish purple"] = fish.ShowPurpleFish,
            ["fish orange"] = fish.ShowOrangeFish,
        };
        // These first frames run every active script's Start, so Manager_Display, for one, has
        // loaded its saved flags before the first Show.
        RunFrames(FramesPerPress);
    }

    public string CommandList()
    {
        return string.Join(", ", commands.Keys) + ", wait N";
    }

    /// <summary>
    /// Runs one typed command: a button press followed by its frames, or wait N for N seconds of
    /// frames. Returns false, having changed nothing, when the command is unknown.
    /// </summary>
    public bool Run(string line)
    {
        // Splitting with RemoveEmptyEntries and rejoining with one space lets "  fish   grey "
        // match fish grey; a blank line gives no words and is reported as unknown.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait"
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Seconds become whole frames, at least one: wait 30.1 gives 1505 frames, while wait 0
            // or a negative number gives 1. Text after wait that does not parse falls through to
            // the dictionary and is unknown.
            RunFrames(Math.Max(1, (int)Math.Round(seconds / FrameStep)));
            return true;
        }
        if (!commands.TryGetValue(string.Join(" ", words), out Action press))
        {
            return false;
        }
        // The press runs before its frames, so what it starts gets 0.1 s to show. True is returned
        // even when the press quit the app, which the caller checks through hasQuit.
        press();
        RunFrames(FramesPerPress);
        return true;
    }

    /// <summary>
    /// What the screen shows, a few lines.
    /// </summary>
    public string Show()
    {
        List<string> lines = new List<string>();
        // Manager_Display's UpdateClock sets the two so that at most one is active; neither active
        // means hidden.
        GameObject timer = new[] { objects["clock24"], objects["clock12"] }.FirstOrDefault(clock => clock.activeSelf);
        lines.Add(timer == null ? "clock: hidden" : Clock(timer.transform));
        lines.Add("labels: " + Labels(typeof(Manager_Language)));
        // Checked through the parent chain, so the tips line disappears when either the content or
        // TipsMenuUI is hidden.
        if (objects["TipsMenuUIContent"].activeInHierarchy)
        {
            lines.Add("tips: " + Labels(typeof(Manager_Setting)));
        }
        // An icon counts as on when its Image component is enabled, not when its object is active.
        lines.Add("icons on: " + string.Join(" ", objects.Keys.Where(name => name.EndsWith("OnIcon") && objects[name].GetComponent<Image>().enabled)));
        lines.Add("settings panel: " + (objects["PauseMenuUIContent"].activeSelf ? "open" : "closed"));
        // Backgrounds list which of dayBackground and nightBackground are active: day, night, day
        // and night, or nothing.
        lines.Add(string.Format(CultureInfo.InvariantCulture, "lights: global {0:F2}, stone {1:F2}, fish {2:F2}; grass {3}; background {4}",
            Light("lightGlobal"), Light("StoneLayerLight"), Light("FishLayerLight"), objects["grassBackground"].GetComponent<SpriteRenderer>().color,
            string.Join(" and ", new[] { "day", "night" }.Where(time => objects[time + "Background"].activeSelf))));
        lines.Add("window: " + Screen.width + "x" + Screen.height + " " + Screen.fullScreenMode + "; audio " + (AudioListener.pause ? "paused" : "playing"));
        // Works because Add registered each fish object under its field name, such as greyFish.
        lines.Add("fish: " + string.Join(" ", typeof(Manager_Fish).GetFields().Where(field => field.FieldType == typeof(GameObject) && objects[field.Name].activeSelf).Select(field => field.Name)));
        lines.Add("particles: " + (objects["particleSystem"].GetComponent<ParticleSystem>().isPlaying ? "playing" : "stopped"));
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// After a quit, RunFrame returns at once, so the remaining frames do nothing.
    /// </summary>
    private static void RunFrames(int frames)
    {
        for (int frame = 0; frame < frames; frame++)
        {
            PlayerLoop.RunFrame(FrameStep);
        }
    }

    private void Press(string button)
    {
        // Calls the listeners directly, whether or not the button or its object is active.
        objects[button].GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// A parent of null leaves the object at the root; a MonoBehaviour passed as component gets
    /// Awake at once.
    /// </summary>
    private static GameObject Make(Dictionary<string, GameObject> into, string name, Type component = null, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        if (component != null)
        {
            gameObject.AddComponent(component);
        }
        into[name] = gameObject;
        return gameObject;
    }

    /// <summary>
    /// Adds a script and sets its public and [SerializeField] fields, as the scene file would: to the
    /// script's own object of that name, else to the scene's, else to a new one carrying the field's
    /// component, or a text for a label.
    /// </summary>
    private T Add<T>(GameObject host, Dictionary<string, GameObject> own = null) where T : MonoBehaviour
    {
        // Awake is sent inside AddComponent, before the loop below sets any field, so only Start
        // and later methods see these references.
        T script = host.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            bool isComponent = typeof(Component).IsAssignableFrom(field.FieldType);
            // Only references are wired; value fields such as Manager_Display's isTime24 keep
            // their defaults for Start to set.
            if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || !(isComponent || field.FieldType == typeof(GameObject)))
            {
                continue;
            }
            // A new object is added to objects, so two scripts with a field of the same name share
            // one object. For example, Manager_Fish.greyFish finds nothing and gets a bare
            // greyFish object, which Show later reads.
            GameObject target = own != null && own.TryGetValue(field.Name, out GameObject found) ? found
                : objects.TryGetValue(field.Name, out found) ? found
                : Make(objects, field.Name, isComponent ? field.FieldType : field.Name.EndsWith("Text") ? typeof(TextMeshPro) : null);
            // Lookup is by instance type, so a TMP_Text field matches the TextMeshPro made for it;
            // a found object that lacks the field's component leaves the field null.
            field.SetValue(script, isComponent ? target.GetComponent(field.FieldType) : target);
        }
        return script;
    }

    /// <summary>
    /// A clock object with its groups (name:texts, space-separated), "Hour", "Separator" and "Minute"
    /// first, and its script.
    /// </summary>
    private GameObject Timer<T>(string layout) where T : MonoBehaviour
    {
        GameObject root = new GameObject(typeof(T).Name);
        Dictionary<string, GameObject> own = new Dictionary<string, GameObject>();
        foreach (string group in layout.Split(' '))
        {
            string[] parts = group.Split(':');
            // Groups and texts go into own, not objects, so both timers can hold a text named
            // firstHour without one replacing the other. Children keep layout order, which Clock
            // counts on. A group without a colon throws at parts[1].
            GameObject groupObject = Make(own, parts[0], null, root);
            foreach (string text in parts[1].Split(','))
            {
                Make(own, text, typeof(TextMeshPro), groupObject);
            }
        }
        // The layout must name a seperator text, or this lookup throws.
        own["seperator"].GetComponent<TMP_Text>().text = ":";
        Add<T>(root, own);
        return root;
    }

    private static string Clock(Transform timer)
    {
        // Texts are joined with nothing between: 07, : and 25 give 07:25.
        string digits = Texts(timer.Find("Hour"), "") + Texts(timer.Find("Separator"), "") + Texts(timer.Find("Minute"), "");
        // Every group after the first three is printed as its texts joined by spaces; a timer with
        // fewer than three groups makes Range throw.
        IEnumerable<string> shown = Enumerable.Range(3, timer.childCount - 3).Select(group => Texts(timer.GetChild(group), " "));
        bool glow = timer.Find("Hour").GetChild(0).GetComponent<TMP_Text>().fontMaterial.IsKeywordEnabled("GLOW_ON");
        // Empty strings from hidden or blank groups are dropped, so a first start can print clock:
        // 07:25 (Timer24).
        return "clock: " + string.Join(" ", shown.Prepend(digits).Where(text => text != "")) + " (" + timer.gameObject.name + "); glow "
            + (glow ? "on" : "off") + "; scale " + timer.localScale;
    }

    private static string Texts(Transform group, string separator)
    {
        // Only the group's own flag is checked; an inactive text inside an active group still
        // counts unless its text is empty.
        if (!group.gameObject.activeSelf)
        {
            return "";
        }
        return string.Join(separator, Enumerable.Range(0, group.childCount).Select(child => group.GetChild(child).GetComponent<TMP_Text>().text).Where(text => text != ""));
    }

    private string Labels(Type script)
    {
        // Reads every public field ending in Text, in the order GetFields returns them, from the
        // object of that name.
        return string.Join(" | ", script.GetFields().Where(field => field.Name.EndsWith("Text")).Select(field => objects[field.Name].GetComponent<TMP_Text>().text));
    }

    private float Light(string name)
    {
        return objects[name].GetComponent<Light2D>().intensity;
    }
}
