/*
 * Wraps Unity's Social API. Awake puts the instance in a static field, and LogIn authenticates the
 * local user and, on success only, calls GameManager.SettingsGooglePlayLogged. Both report methods
 * do nothing unless the user is authenticated. Scores go out as given, and achievements get one
 * full-progress report for each threshold the value has reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayCrap : MonoBehaviour
{
    public static GooglePlayCrap googlePlayInstance;

    //Achievement ids are the type and the threshold, like Hiscore500
    private Dictionary<string, int[]> achievementThresholds = new Dictionary<string, int[]>
    {
        { "Hiscore", new int[] { 100, 250, 500, 1000, 2000 } },
        { "Level", new int[] { 5, 10, 20, 30, 50 } },
        { "Skins", new int[] { 5, 10, 20, 30 } }
    };

    void Awake()
    {
        googlePlayInstance = this;
    }

    public bool CheckIfConnected()
    {
        return Social.localUser.authenticated;
    }

    public void LogIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                GameManager.instance.SettingsGooglePlayLogged();
            }
        });
    }

    public void HandleLeaderboards(string type, int value)
    {
        if (CheckIfConnected())
        {
            Social.ReportScore(value, type, (bool success) => { });
        }
    }

    public void HandleAchievements(string type, int value)
    {
        if (CheckIfConnected())
        {
            // A Hiscore value of 600 reports Hiscore100, Hiscore250 and Hiscore500, each at 100
            // percent. A type missing from the table throws KeyNotFoundException, but only when
            // connected.
            foreach (int threshold in achievementThresholds[type])
            {
                if (value >= threshold)
                {
                    Social.ReportProgress(type + threshold, 100.0, (bool success) => { });
                }
            }
        }
    }
}
