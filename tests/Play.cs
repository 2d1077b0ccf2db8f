// Test helpers: each test starts the game afresh, on its own PlayerPrefs file, with the game's static fields as they
// were before the first test, and plays it through the example's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>
    /// Snapshot of every static field in the game assembly, taken once and written back at each
    /// Start, so no test sees state left behind by an earlier one.
    /// </summary>
    static Dictionary<FieldInfo, object> statics;
    public static StringWriter Output;

    public static string NewSave()
    {
        return Path.Combine(Path.GetTempPath(), "walkstarwalk-" + Guid.NewGuid() + ".prefs");
    }

    // A new save holding these keys and values
    public static string Save(params object[] keysAndValues)
    {
        string save = NewSave();
        // The variable is pointed at the new file before any key is written, so the values below
        // land in this save.
        Environment.SetEnvironmentVariable("WALKSTARWALK_PREFS", save);
        // Arguments alternate key, value. An odd count runs past the end of the array, and a value
        // that is not an int, float or string fails the cast below.
        for (int i = 0; i < keysAndValues.Length; i += 2)
        {
            string key = (string)keysAndValues[i];
            object value = keysAndValues[i + 1];
            if (value is int n)
            {
                PlayerPrefs.SetInt(key, n);
            }
            else if (value is float f)
            {
                PlayerPrefs.SetFloat(key, f);
            }
            else
            {
                PlayerPrefs.SetString(key, (string)value);
            }
        }
        return save;
    }

    // A start of the game on this save (a new one if none); a player who finished the tutorial unless told otherwise
    public static GameManager Start(string save = null, bool tutorialDone = true, int seed = 1)
    {
        // Taken on the first Start, before any game has run, so the values restored are the ones
        // the game had before the first test.
        if (statics == null)
        {
            statics = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(GameManager).Assembly.GetTypes())
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Const and readonly fields are skipped because SetValue cannot write them.
                    if (!f.IsLiteral && !f.IsInitOnly)
                    {
                        statics[f] = f.GetValue(null);
                    }
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> pair in statics)
        {
            pair.Key.SetValue(null, pair.Value);
        }
        // With no save given, the run gets a fresh empty file.
        Environment.SetEnvironmentVariable("WALKSTARWALK_PREFS", save ?? NewSave());
        if (tutorialDone)
        {
            PlayerPrefs.SetInt("TutorialCompleted", 1);
        }
        Output = new StringWriter();
        // Console output is captured per start so tests can assert on logged lines and pop-ups.
        Console.SetOut(Output);
        Commands.Start(seed);
        return GameManager.instance;
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    // Waits for the next fan, swipes what it asks for, and walks off it
    public static void Satisfy()
    {
        Do("wait until PlayerScript.IsPlayerOnAudience");
        // Each decimal digit of the requirement is one swipe, in order. For example, 34 swipes
        // down and then left.
        foreach (char gesture in GameManager.currentGestureRequirement.ToString())
        {
            Commands.Swipe(Direction(gesture - '0'));
        }
        WalkOff();
    }

    // Satisfies fans until the star is past x or the run is over
    public static void RunTo(float x)
    {
        while (GameManager.gameOn && GameManager.instance.playerHolder.transform.position.x < x)
        {
            Satisfy();
        }
    }

    public static void WalkOff()
    {
        // Capped at 600 frames so a star that never leaves the fan cannot hang the test.
        for (int i = 0; i < 600 && PlayerScript.instance.IsPlayerOnAudience(); i++)
        {
            Commands.Frame();
        }
    }

    public static string Direction(int gesture)
    {
        // Index 0 is empty because requirement digits start at 1.
        return new[] { "", "up", "right", "down", "left" }[gesture];
    }

    // A gesture the fan underfoot does not ask for first
    public static string Wrong()
    {
        // Down when the first required swipe is up, otherwise up. For example, 12 gives down and 3
        // gives up.
        return Direction(GameManager.currentGestureRequirement.ToString()[0] == '1' ? 3 : 1);
    }

    public static T Get<T>(object o, string field)
    {
        // Looks up fields on the object's runtime type only. A private field declared on a base
        // class is not found, and the lookup then gives null.
        return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
    }

    public static void Set(object o, string field, object value)
    {
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
    }
}
