/*
 * Holds shared static key strings, a helper that adds to integers stored in PlayerPrefs,
 * conversions between lowercase letters and their alphabet positions, and three senders of Unity
 * Analytics custom events. Other scripts can read the static strings without an instance and reach
 * the methods through the static instance set in Awake. EnvironmentManager, for example, reads the
 * PlayerPrefs integer stored under RSh to decide which themes are unlocked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.Analytics;

public class DataManager : MonoBehaviour
{
  /// <summary>
  /// Set to whichever DataManager ran Awake last, and null until one has, so code that runs in
  /// another Awake may see null depending on script execution order.
  /// </summary>
  public static DataManager instance;

  void Awake()
  {
    instance = this;
  }

  public static string FSmoney = "MoneyAmount";
  public static string FSexperience = "ExperienceAmount";
  public static string FShiscore = "HiscoreSave";

  /// <summary>
  /// Opaque key strings kept static so every script shares one spelling; RSh is used as a
  /// PlayerPrefs key, so changing its value cuts the code off from data already saved under the old
  /// value.
  /// </summary>
  public static string RSr1 = "BDGHJKK";
  public static string RSr2 = "ADGHYKK";
  public static string RSr3 = "ACGHJKC";
  public static string RSr4 = "ACGSJKK";
  public static string RSr5 = "ACYHJKK";
  public static string RSr6 = "ACYHJGK";
  public static string RSr7 = "ACYAJKK";
  public static string RSr8 = "AAYHJKK";
  public static string RSr9 = "ACYHJKG";

  public static string RSm = "ADGHJKK";
 
  public static string RSe = "ADGHGKK";

  public static string RSh = "ACGHGKK";

  public static string adSource;

  public void AddToStatistics(string statisticString, int amount)
  {
    // PlayerPrefs.GetInt gives 0 for a missing key, so the first call simply stores amount. A
    // stored 5 with amount 3 becomes 8, and a negative amount lowers the total. The addition is
    // ordinary unchecked int arithmetic and wraps past int.MaxValue.
    PlayerPrefs.SetInt(statisticString, PlayerPrefs.GetInt(statisticString) + amount);
  }

  /// <summary>
  /// Maps one lowercase letter to its position, from a→0 to z→25, by testing every case in turn.
  /// Any other input, including uppercase, longer strings, empty or null, falls through to 0 and
  /// cannot be told apart from "a".
  /// </summary>
  public int IntFromAlphabet(string entryCharacter)
  {
    int intEntry = 0;
    if (entryCharacter == "a")
    {
      intEntry = 0;
    }
    if (entryCharacter == "b")
    {
      intEntry = 1;
    }
    if (entryCharacter == "c")
    {
      intEntry = 2;
    }
    if (entryCharacter == "d")
    {
      intEntry = 3;
    }
    if (entryCharacter == "e")
    {
      intEntry = 4;
    }
    if (entryCharacter == "f")
    {
      intEntry = 5;
    }
    if (entryCharacter == "g")
    {
      intEntry = 6;
    }
    if (entryCharacter == "h")
    {
      intEntry = 7;
    }
    if (entryCharacter == "i")
    {
      intEntry = 8;
    }
    if (entryCharacter == "j")
    {
      intEntry = 9;
    }
    if (entryCharacter == "k")
    {
      intEntry = 10;
    }
    if (entryCharacter == "l")
    {
      intEntry = 11;
    }
    if (entryCharacter == "m")
    {
      intEntry = 12;
    }
    if (entryCharacter == "n")
    {
      intEntry = 13;
    }
    if (entryCharacter == "o")
    {
      intEntry = 14;
    }
    if (entryCharacter == "p")
    {
      intEntry = 15;
    }
    if (entryCharacter == "q")
    {
      intEntry = 16;
    }
    if (entryCharacter == "r")
    {
      intEntry = 17;
    }
    if (entryCharacter == "s")
    {
      intEntry = 18;
    }
    if (entryCharacter == "t")
    {
      intEntry = 19;
    }
    if (entryCharacter == "u")
    {
      intEntry = 20;
    }
    if (entryCharacter == "v")
    {
      intEntry = 21;
    }
    if (entryCharacter == "w")
    {
      intEntry = 22;
    }
    if (entryCharacter == "x")
    {
      intEntry = 23;
    }
    if (entryCharacter == "y")
    {
      intEntry = 24;
    }
    if (entryCharacter == "z")
    {
      intEntry = 25;
    }

    return intEntry;
  }

  /// <summary>
  /// Inverse of IntFromAlphabet for 0..25, so 2 gives "c". Any value outside that range returns
  /// "a", so 30 round-trips to "a" and then 0.
  /// </summary>
  public string AlphabetFromNumbre(int numberEntry)
  {
    string stringEntry = "a";
    if (numberEntry == 0)
    {
      stringEntry = "a";
    }
    if (numberEntry == 1)
    {
      stringEntry = "b";
    }
    if (numberEntry == 2)
    {
      stringEntry = "c";
    }
    if (numberEntry == 3)
    {
      stringEntry = "d";
    }
    if (numberEntry == 4)
    {
      stringEntry = "e";
    }
    if (numberEntry == 5)
    {
      stringEntry = "f";
    }
    if (numberEntry == 6)
    {
      stringEntry = "g";
    }
    if (numberEntry == 7)
    {
      stringEntry = "h";
    }
    if (numberEntry == 8)
    {
      stringEntry = "i";
    }
    if (numberEntry == 9)
    {
      stringEntry = "j";
    }
    if (numberEntry == 10)
    {
      stringEntry = "k";
    }
    if (numberEntry == 11)
    {
      stringEntry = "l";
    }
    if (numberEntry == 12)
    {
      stringEntry = "m";
    }
    if (numberEntry == 13)
    {
      stringEntry = "n";
    }
    if (numberEntry == 14)
    {
      stringEntry = "o";
    }
    if (numberEntry == 15)
    {
      stringEntry = "p";
    }
    if (numberEntry == 16)
    {
      stringEntry = "q";
    }
    if (numberEntry == 17)
    {
      stringEntry = "r";
    }
    if (numberEntry == 18)
    {
      stringEntry = "s";
    }
    if (numberEntry == 19)
    {
      stringEntry = "t";
    }
    if (numberEntry == 20)
    {
      stringEntry = "u";
    }
    if (numberEntry == 21)
    {
      stringEntry = "v";
    }
    if (numberEntry == 22)
    {
      stringEntry = "w";
    }
    if (numberEntry == 23)
    {
      stringEntry = "x";
    }
    if (numberEntry == 24)
    {
      stringEntry = "y";
    }
    if (numberEntry == 25)
    {
      stringEntry = "z";
    }

    return stringEntry;
  }

  /// <summary>
  /// Sends a "RewardedAdvert" event whose only parameter is named after source with value 1, so
  /// each source shows up as its own parameter key. A null source makes Dictionary.Add throw before
  /// anything is sent.
  /// </summary>
  public void WatchedAnAdFromSource(string source)
  {
    string eventName = "RewardedAdvert";

    Dictionary<string, object> eventParameters = new Dictionary<string, object>();
    eventParameters.Add(source, 1);

    Analytics.CustomEvent(eventName, eventParameters);
  }
  /// <summary>
  /// Same pattern as WatchedAnAdFromSource, but with a fixed event name and a fixed parameter key;
  /// PlayedGame below works the same way.
  /// </summary>
  public void WatchedUnwantedAd()
  {
    string eventName = "NormalAd";

    Dictionary<string, object> eventParameters = new Dictionary<string, object>();
    eventParameters.Add("Normal", 1);

    Analytics.CustomEvent(eventName, eventParameters);
  }
  public void PlayedGame()
  {
    string eventName = "Games";

    Dictionary<string, object> eventParameters = new Dictionary<string, object>();
    eventParameters.Add("Game", 1);

    Analytics.CustomEvent(eventName, eventParameters);
  }
}
