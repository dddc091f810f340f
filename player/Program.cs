// The start: does Unity's part for the game's scripts and no more. It builds each scene's objects
// with the real classes, runs frames of 0.1 s and takes typed commands on standard input, printing
// the scene after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Acts as the player host: the Engine loop runs the game's scripts, and each typed command is
/// followed by a printout of the public fields.
/// </summary>
static class Program
{
    /// <summary>
    /// This is each frame's length, used both as Time.deltaTime and as the engine clock's step. The
    /// wait command turns seconds into frames by it, so "wait 2.8" runs 28 frames.
    /// </summary>
    const float Step = 0.1f;

    static void Main(string[] args)
    {
        // This must be set before Load, which calls it at once. Later scene changes the scripts
        // ask for also go through it.
        Engine.BuildScene = Build;
        Engine.Load(args.Length > 0 ? args[0] : "Loading");
        // One frame runs every active script's Start and first Update, so the first printout
        // already shows what Start set.
        Engine.Frame(Step);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line runs nothing and prints nothing.
            if (words.Length == 0) continue;
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // Methods called through reflection throw their exceptions wrapped in
                // TargetInvocationException, so the inner message is shown. The loop goes on, and
                // the scene is still printed.
                Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
            }
            Print();
        }
    }

    static GameObject Make(bool on, string name = "")
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(on);
        return gameObject;
    }

    /// <summary>Adds a script as its scene file would: its fields are set before its first message.</summary>
    static void Add<T>(string name, Action<T> setFields) where T : MonoBehaviour, new()
    {
        // The object starts inactive so AddComponent does not enable the script. Setting it active
        // afterwards sends Awake and OnEnable with the fields already set.
        var gameObject = Make(false, name);
        setFields(gameObject.AddComponent<T>());
        gameObject.SetActive(true);
    }

    static void Build(string scene)
    {
        // An unknown scene name builds nothing, so the script list stays empty and Print writes no
        // lines.
        switch (scene)
        {
            case "Loading":
                Add<Loading>("Loading", loading => loading.loading_Slider = new Slider());
                break;
            case "MainMenu":
                Add<Main_Menu>("Main_Menu", menu =>
                {
                    menu.play_panel = Make(true);
                    menu.selection_panel = Make(false);
                    menu.level_panel = Make(false);
                    menu.loading_panel = Make(false);
                    menu.car1 = Make(true);
                    menu.car1_info = Make(true);
                    menu.car2 = Make(false);
                    menu.car2_info = Make(false);
                    menu.car3 = Make(false);
                    menu.car3_info = Make(false);
                    // The five level buttons start locked out and the five lock overlays start
                    // shown.
                    menu.lvl_btns = Enumerable.Range(0, 5).Select(i => new Button { interactable = false }).ToArray();
                    menu.lock_btns = Enumerable.Range(0, 5).Select(i => Make(true)).ToArray();
                    menu.loading_Slider = new Slider();
                    menu.unlock_car2_btn = Make(true);
                    menu.unlock_car3_btn = Make(true);
                });
                break;
            case "GamePlay":
                Add<InputController>("InputController", input =>
                {
                    input.JoyStick_mode = Make(false);
                    input.Button_mode = Make(true);
                });
                Add<Ace_IngameUiControl>("Ace_IngameUiControl", ui => ui.nitrousEnergy = 1);
                Add<GamePlay>("GamePlay", gamePlay => { });
                // The down and up commands find these objects by name, and OnpointerDown passes
                // the name on as the event's sender.
                foreach (var control in new[] { "Forward", "backWard", "Left", "Right", "Brake", "Booster", "Wings" })
                    Add<OnpointerDown>(control, button => { });
                break;
        }
    }

    static void Run(string[] words)
    {
        // Invariant culture means "0.2" parses the same on any machine. A missing word throws, and
        // Main reports it.
        float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait":
                for (int frames = (int)Math.Round(Number(1) / Step); frames > 0; frames--) Engine.Frame(Step);
                return;
            case "pref":
                // This returns without a frame, so scripts only see the value in a later frame.
                PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                return;
            case "set":
                // The value goes to every script that has a public field of that name, converted
                // to the field's type; scripts without it are skipped. No frame runs.
                foreach (var script in Engine.scripts)
                {
                    var field = script.GetType().GetField(words[1]);
                    field?.SetValue(script, Convert.ChangeType(Number(2), field.FieldType));
                }
                return;
            case "click":
                // The extra words become int arguments, so "click OnLevelSelection_btn 3" passes
                // 3. The list is copied because a called method may add scripts while it is
                // enumerated.
                var arguments = words.Skip(2).Select(word => (object)int.Parse(word)).ToArray();
                foreach (var script in Engine.scripts.ToList())
                    script.GetType().GetMethod(words[1])?.Invoke(script, arguments);
                break;
            case "down":
            case "up":
                foreach (var script in Engine.scripts.Where(s => s.gameObject.name == words[1]))
                {
                    // Scripts that do not implement the handler interface are skipped.
                    if (words[0] == "down") (script as IPointerDownHandler)?.OnPointerDown(new PointerEventData());
                    else (script as IPointerUpHandler)?.OnPointerUp(new PointerEventData());
                }
                break;
            case "key":
            case "keyup":
                Input.Press(Enum.Parse<KeyCode>(words[1]), words[0] == "key");
                break;
            case "axis":
                CrossPlatformInputManager.SetAxis(words[1], Number(2));
                break;
            default:
                Console.WriteLine("Unknown command: " + string.Join(" ", words));
                return;
        }
        // Only click, down, up, key, keyup and axis run this extra frame.
        Engine.Frame(Step);
    }

    /// <summary>One line for each script with public fields: objects as on/off, arrays as a 1 or 0 each.</summary>
    static void Print()
    {
        foreach (var script in Engine.scripts)
        {
            var fields = script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
            if (fields.Length > 0)
                Console.WriteLine(script.GetType().Name + ": " + string.Join(" ", fields.Select(f => f.Name + "=" + Show(f.GetValue(script)))));
        }
    }

    /// <summary>
    /// Values of other types go through invariant formatting, so a float prints as "0.2" and a bool
    /// as "True".
    /// </summary>
    static string Show(object value) => value switch
    {
        GameObject gameObject => gameObject.activeSelf ? "on" : "off",
        Slider slider => slider.value.ToString("0.00", CultureInfo.InvariantCulture),
        Button[] buttons => string.Concat(buttons.Select(b => b.interactable ? 1 : 0)),
        GameObject[] gameObjects => string.Concat(gameObjects.Select(o => o.activeSelf ? 1 : 0)),
        _ => Convert.ToString(value, CultureInfo.InvariantCulture),
    };
}
