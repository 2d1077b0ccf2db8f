/*
 * Runs the guided first game through static fields it shares with GameManager. StartTutorial
 * resets the flags and GameManager.audienceNumber2, turns on each pole's collider and enters phase
 * 1. Each NextTutorialPhase call moves one phase on, shows that phase's guide and sets
 * GameManager.tutorialStopActive for phases 5 and 9 only. After TutorialEmergencyStop, Update
 * waits one second, sets GameManager.reverseActive, and then restores failedAudience once the
 * player is back behind it. Passing the last coordinate ends the tutorial and hands over to
 * GameManager.EndGame.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;

    public static bool tutorialInProgress;
    public static int currentTutorialPhaseInt;
    public static bool emergencyStopActive;
    public static bool failedThisGestureOnceAlready;

    //One coordinate per fan; gestures are read after audienceNumber2 is increased, so index 0 is unused
    public List<float> tutorialAudienceCoordinates = new List<float> { 8, 16, 21, 26, 31, 36, 41, 46, 51, 56 };
    public List<int> tutorialAudienceGestures = new List<int> { 0, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2 };

    //Poles lead from phase to phase, one guide per phase
    public List<GameObject> tutorialPoles;
    public List<GameObject> tutorialGuides;
    public GameObject failedAudience;

    /// <summary>
    /// Seconds since the current stop began; each TutorialEmergencyStop resets it, and it only
    /// grows while reverseActive is false.
    /// </summary>
    private float stoppedTime;

    void Awake()
    {
        instance = this;
    }

    public void StartTutorial()
    {
        tutorialInProgress = true;
        emergencyStopActive = false;
        failedThisGestureOnceAlready = false;
        currentTutorialPhaseInt = 0;
        GameManager.audienceNumber2 = 0;
        foreach (GameObject pole in tutorialPoles)
        {
            pole.GetComponent<BoxCollider2D>().enabled = true;
        }
        NextTutorialPhase();
    }

    public void NextTutorialPhase()
    {
        currentTutorialPhaseInt++;
        ShowGuide(currentTutorialPhaseInt);

        //The runner stops on the first two fans until the right swipe
        GameManager.tutorialStopActive = currentTutorialPhaseInt == 5 || currentTutorialPhaseInt == 9;
    }

    void ShowGuide(int phase)
    {
        foreach (GameObject guide in tutorialGuides)
        {
            // Phase 0 matches no index, so EndTutorial's ShowGuide(0) hides every guide; a phase
            // beyond the list's length does the same.
            guide.SetActive(tutorialGuides.IndexOf(guide) == phase - 1);
        }
    }

    public void TutorialEmergencyStop(int gesture)
    {
        emergencyStopActive = true;
        GameManager.tutorialStopActive = true;
        stoppedTime = 0;

        string message = Translator.instance.OopsLetsTryAgain();
        // A first failure always gets the general message. A repeat shows the swipe hint for
        // requirement 1 or 2 and the general message for any other requirement.
        if (failedThisGestureOnceAlready)
        {
            if (GameManager.currentGestureRequirement == 1)
            {
                message = Translator.instance.OopsSwipeUp();
            }
            else if (GameManager.currentGestureRequirement == 2)
            {
                message = Translator.instance.OopsSwipeRight();
            }
        }
        // Set only after the message is chosen, and within this class cleared only by
        // StartTutorial, so after one failure every later failure in the same tutorial counts as a
        // repeat.
        failedThisGestureOnceAlready = true;
        GameManager.instance.ShowPopUpMessage(message);
    }

    void Update()
    {
        if (!tutorialInProgress || !GameManager.gameOn)
        {
            return;
        }

        float playerX = GameManager.instance.playerHolder.transform.position.x;
        if (emergencyStopActive)
        {
            //Once stopped, walk back past the failed fan, make it new and try again
            if (!GameManager.reverseActive)
            {
                stoppedTime += Time.deltaTime;
                // After one second of standing still, the stop is lifted and reverseActive is set,
                // so later frames go to the position check below.
                if (stoppedTime >= 1f)
                {
                    GameManager.reverseActive = true;
                    GameManager.tutorialStopActive = false;
                }
            }
            else if (playerX < failedAudience.transform.position.x - 2f)
            {
                RenewFailedAudience();
                GameManager.reverseActive = false;
                emergencyStopActive = false;
            }
        }
        else if (playerX > tutorialAudienceCoordinates[tutorialAudienceCoordinates.Count - 1] + 2f)
        {
            EndTutorial();
        }
    }

    void RenewFailedAudience()
    {
        AudienceScript audience = failedAudience.GetComponent<AudienceScript>();
        audience.failedThis = false;
        audience.failedMark.SetActive(false);
        audience.gestureRequirementsForThisAudience.Clear();
        // Rebuilds the requirements from the decimal digits of currentAudienceRequirementGesture,
        // so 34 gives [3, 4] and 1 gives [1].
        foreach (char gesture in audience.currentAudienceRequirementGesture.ToString())
        {
            audience.gestureRequirementsForThisAudience.Add(gesture - '0');
        }
    }

    void EndTutorial()
    {
        PlayerPrefs.SetInt("TutorialCompleted", 1);
        tutorialInProgress = false;
        currentTutorialPhaseInt = 1000;
        GameManager.tutorialStopActive = false;
        ShowGuide(0);

        //Fans satisfied in the tutorial had their colliders turned off
        foreach (Transform audience in GameManager.instance.audienceHolder.transform)
        {
            audience.GetComponent<BoxCollider2D>().enabled = true;
        }
        GameManager.instance.EndGame(-3, -3);
    }
}
