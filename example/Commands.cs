// Plays the engine player's part: turns typed commands into taps on buttons, swipes, keys and frames of game time,
// and prints what the screen would show. Used by the example and by the tests.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Commands
{
    /// <summary>
    /// Every Frame advances game time by this fixed step, and "wait N" turns seconds into frames
    /// with the matching factor of 60.
    /// </summary>
    public const float FrameTime = 1f / 60;
    /// <summary>
    /// Each name must be a public GameObject field of GameManager, because Watch reads them by
    /// reflection after every frame.
    /// </summary>
    static readonly string[] screens = { "welcomeScreen", "welcomeBackScreen", "menuHolder", "ingameHolder", "endScreen", "rewardScreen",
        "openChestScreen", "openGiftScreen", "purchaseScreen", "showAdScreen", "hintScreen", "wannaQuitScreen", "creditsScreen",
        "vellemexScreen", "askRateScreen", "settingsMasterHolder" };
    static readonly Dictionary<string, bool> shown = new Dictionary<string, bool>();
    static GameObject lastFan;
    static string lastPopUp;

    // Builds the scene, loads it and runs its first frame
    public static void Start(int seed)
    {
        UnityEngine.Random.InitState(seed);
        // Static state outlives a run. Without this reset, a second Start would compare against
        // the previous game's screens, fan and pop-up.
        shown.Clear();
        lastFan = null;
        lastPopUp = null;
        Scene.Build();
        Host.LoadScene();
        Frame();
    }

    public static void Frame()
    {
        Host.Frame(FrameTime);
        Watch();
    }

    // Runs one command line; false once the game has quit
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped and keep the run going.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        switch (words[0])
        {
            case "click":
                Click(words);
                Frame();
                break;
            case "swipe":
                Swipe(words[1]);
                break;
            case "back":
                Host.PressKey(KeyCode.Escape);
                Frame();
                break;
            case "wait":
                // "wait until Type.Member" checks before each frame and gives up after 3600 frames
                // (60 seconds of game time) if the member never turns true. "wait 0.5" runs
                // Math.Round(0.5 * 60) = 30 frames. The number is parsed with the invariant
                // culture, so it always takes a dot.
                for (int i = 0; words[1] == "until" ? i < 3600 && !Check(words[2]) : i < Math.Round(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) * 60); i++)
                {
                    Frame();
                }
                break;
            case "show":
                Console.WriteLine(Show(Find(words[1])));
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return !Host.quit;
    }

    // click Type.Method [arg] [on PATH] [from PATH]: a button's call
    static void Click(string[] words)
    {
        string[] target = words[1].Split('.');
        Type type = Script(target[0]);
        GameObject on = null;
        string arg = null;
        for (int i = 2; i < words.Length; i++)
        {
            if (words[i] == "on")
            {
                on = Find(words[++i]);
            }
            else if (words[i] == "from")
            {
                // Handlers such as Purchases.PurchaseSkin read the selected object to learn which
                // button was pressed, so it is set before the call.
                UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject = Find(words[++i]);
            }
            else
            {
                // Any other word is the single argument. If several are given, the last one wins.
                arg = words[i];
            }
        }
        MethodInfo method = type.GetMethod(target[1]);
        object[] args = arg == null ? new object[0] : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
        try
        {
            method.Invoke(Component(type, on), args);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows the game's own exception with its original stack instead of the reflection
            // wrapper.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
    }

    public static void Swipe(string direction)
    {
        Vector3 start = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        // Any word other than up, down or right is taken as left. Every swipe is 400 pixels from
        // the screen centre.
        Vector2 offset = direction == "up" ? new Vector2(0, 400) : direction == "down" ? new Vector2(0, -400) : direction == "right" ? new Vector2(400, 0) : new Vector2(-400, 0);
        // Press and release fall on separate frames, so the game sees the press on one frame and
        // the release at the offset on the next.
        Host.Mouse(true, start);
        Frame();
        Host.Mouse(false, start + (Vector3)offset);
        Frame();
    }

    // A bool method or field, static or of the scene's component of that type
    static bool Check(string member)
    {
        string[] parts = member.Split('.');
        Type type = Script(parts[0]);
        MethodInfo method = type.GetMethod(parts[1]);
        object instance = method != null && method.IsStatic || type.GetField(parts[1])?.IsStatic == true ? null : Component(type, null);
        return (bool)(method != null ? method.Invoke(instance, null) : type.GetField(parts[1]).GetValue(instance));
    }

    static Type Script(string name)
    {
        // Matches the short type name across GameManager's assembly, ignoring namespaces, so
        // "Purchases" finds CompleteProject.Purchases. The first match wins.
        return Array.Find(typeof(GameManager).Assembly.GetTypes(), t => t.Name == name);
    }

    static object Component(Type type, GameObject on)
    {
        MethodInfo get = typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type);
        foreach (GameObject g in on == null ? Host.objects : new List<GameObject> { on })
        {
            object c = get.Invoke(g, null);
            if (c != null)
            {
                return c;
            }
        }
        throw new ArgumentException("no " + type.Name + " in the scene");
    }

    // An object's name, then /N child indexes
    public static GameObject Find(string path)
    {
        // "menuHolder/2/0" means the object named menuHolder, then its child 2, then that child's
        // child 0. The first object with the name is taken.
        string[] parts = path.Split('/');
        GameObject found = Host.objects.Find(g => g.name == parts[0]);
        for (int i = 1; i < parts.Length; i++)
        {
            found = found.transform.GetChild(int.Parse(parts[i])).gameObject;
        }
        return found;
    }

    public static string Show(GameObject g)
    {
        UnityEngine.UI.Text text = g.GetComponent<UnityEngine.UI.Text>();
        return g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", x " + g.transform.position.x.ToString("0.00")
            + (text != null ? ", text \"" + text.text + "\"" : "");
    }

    // Prints screens that open or close, the fan underfoot and its gesture, pop-up messages
    static void Watch()
    {
        GameManager game = GameManager.instance;
        foreach (string name in screens)
        {
            bool active = ((GameObject)typeof(GameManager).GetField(name).GetValue(game)).activeInHierarchy;
            // A screen first seen active is printed as opening, but one first seen inactive is
            // recorded silently. After that, every change is printed.
            if (!shown.TryGetValue(name, out bool before) || before != active)
            {
                if (active || shown.ContainsKey(name))
                {
                    Console.WriteLine("screen: " + name + (active ? " opens" : " closes"));
                }
                shown[name] = active;
            }
        }
        if (game.currentAudienceGameObject != lastFan && game.currentAudienceGameObject != null)
        {
            AudienceScript fan = game.currentAudienceGameObject.GetComponent<AudienceScript>();
            // Gesture digits become words, so 132 prints " up down right".
            string moves = fan.currentAudienceRequirementGesture.ToString().Replace("1", " up").Replace("2", " right").Replace("3", " down").Replace("4", " left");
            Console.WriteLine("fan at " + fan.transform.position.x.ToString("0.0") + " asks:" + moves);
        }
        lastFan = game.currentAudienceGameObject;
        // The pop-up text counts only while the animator's State is 1. lastPopUp falls back to
        // null between pop-ups, so the same text shown twice is printed twice.
        string popUp = game.popUpMessageAnimator.GetInteger("State") == 1 ? game.popUpMessageText.text : null;
        if (popUp != null && popUp != lastPopUp)
        {
            Console.WriteLine("pop-up: " + popUp);
        }
        lastPopUp = popUp;
    }
}
