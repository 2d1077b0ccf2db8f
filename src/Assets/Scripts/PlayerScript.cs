/*
 * Routes the player's trigger contacts with audience and tutorial-pole objects into GameManager
 * and TutorialManager state. Awake publishes the component through a static so other code can call
 * IsPlayerOnAudience.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public static PlayerScript instance;

    public BoxCollider2D playerBox;
    public LayerMask mask;

    private void Awake()
    {
        instance = this;    
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Audience")
        {
            // Outside the tutorial, each audience contact raises the count and spawns the next
            // audience.
            if (!TutorialManager.tutorialInProgress)
            {
                GameManager.audienceNumber++;
                GameManager.instance.SpawnNewAudience();
            }

            GameManager.instance.currentAudienceGameObject = col.gameObject;
            // The touched audience's gesture becomes the one the player must now perform.
            GameManager.currentGestureRequirement = col.GetComponent<AudienceScript>().currentAudienceRequirementGesture;
            if (TutorialManager.currentTutorialPhaseInt == 4)
            {
                TutorialManager.instance.NextTutorialPhase();
            }
            if (TutorialManager.currentTutorialPhaseInt == 8)
            {
                TutorialManager.instance.NextTutorialPhase();
            }
        }
        if(col.gameObject.tag == "TutorialPole")
        {
            // Disabling the pole's collider lets each pole advance the tutorial only once.
            col.GetComponent<BoxCollider2D>().enabled = false;
            TutorialManager.instance.NextTutorialPhase();
            Debug.Log("Hmm");
        }
    }

    public bool IsPlayerOnAudience()
    {
        bool retVal = false;

        // True while playerBox overlaps any collider on a layer in mask.
        if (playerBox.IsTouchingLayers(mask))
        {
            retVal = true;
        }

        return retVal;
    }
}
