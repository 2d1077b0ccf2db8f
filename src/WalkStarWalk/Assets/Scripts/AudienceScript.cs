/*
 * Drives one roadside audience member. ResetAudience places it ahead of the previous audience by
 * advancing the shared GameManager x-coordinate, then picks its required gesture, sets up the
 * guide arrows and gesture bubble, and randomises its look. The gesture is an integer whose
 * decimal digits are single directional inputs. Those digits go into a list that SatisfyAudience
 * consumes from the front while the player is on the audience. A wrong or early input, or leaving
 * before finishing, goes through HandleFail or FailTooEarly, which spend lives, grant
 * invincibility from items and end the game at zero lives.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class AudienceScript : MonoBehaviour
{
    /// <summary>
    /// Set when the final digit is matched. It stays true until the next ResetAudience and turns
    /// further input on this audience into -2 fails.
    /// </summary>
    public bool satisfied;
    /// <summary>
    /// Set by HandleFail once this audience has been penalised, so later failures here cost no
    /// further life.
    /// </summary>
    public bool failedThis;
    /// <summary>
    /// Required input as decimal digits, e.g. 12 means input 1 then input 2. Its string form is
    /// also the PlayerPrefs key that counts how often it was satisfied.
    /// </summary>
    public int currentAudienceRequirementGesture;
    public bool enteredThis;

    public GameObject gestureGuideHolder;
    public GameObject gestureGuideArrow1;
    public GameObject gestureGuideArrow2;
    public SpriteRenderer gestureGuideArrow1sr;
    public SpriteRenderer gestureGuideArrow2sr;
    public Color gestureGuideNewColor;
    public Color gestureGuideCorrectColor;
    public GameObject gestureBubbleHolder;
    public GameObject satisfiedCheckmark;
    public GameObject failedMark;
    public GameObject highlightedHolder;
    /// <summary>
    /// Digits still to be entered, with index 0 the next expected input. SatisfyAudience removes
    /// matched digits but leaves the last one in place.
    /// </summary>
    public List<int> gestureRequirementsForThisAudience;

    public GameObject maleHead;
    public GameObject femaleHead;
    public SpriteRenderer shirtRenderer;
    public SpriteRenderer femaleHairRenderer;
    public SpriteRenderer maleHairRenderer;
    public SpriteRenderer femaleLipRenderer;
    public SpriteRenderer pelvisRenderer;
    public SpriteRenderer rightLegRenderer;
    public SpriteRenderer leftLegRenderer;
    /// <summary>
    /// Each colour list needs at least one entry, since RandomAudienceVisuals indexes them with
    /// Random.Range(0, Count).
    /// </summary>
    public List<Color> shirtColours;
    public List<Color> pantColours;
    public List<Color> hairColours;
    public List<Color> femaleLipColours;
    public Sprite maleTorso;
    public Sprite femaleTorso;

    public Vector2 maleHugGlassesPosition;
    public Vector2 femaleHugGlassesPosition;
    public GameObject hugGlasses;


    /// <summary>
    /// Recycles this audience for its next placement. The x-coordinate and audience counter are
    /// shared statics, so each call places this audience relative to whichever audience was reset
    /// before it.
    /// </summary>
    public void ResetAudience()
    {
        enteredThis = false;
        satisfied = false;
        failedThis = false;
        satisfiedCheckmark.SetActive(false);
        failedMark.SetActive(false);
        highlightedHolder.SetActive(false);

        // Tutorial placements come from a fixed table indexed by the counter before it is
        // incremented. Normal play steps 3.5 to 7 units forward.
        if (TutorialManager.tutorialInProgress)
        {
            GameManager.currentAudienceXcoordinate = TutorialManager.instance.tutorialAudienceCoordinates[GameManager.audienceNumber2];
        }
        else
        {
            GameManager.currentAudienceXcoordinate += Random.Range(3.5f, 7f);
        }
        GameManager.audienceNumber2 += 1;

        // A spot inside the bonus section is pushed 4 units past its end, e.g. 50 with a section
        // from 48 to 60 becomes 64.
        if (GameManager.currentAudienceXcoordinate >= EnvironmentManager.bonusSectionStartFloat && GameManager.currentAudienceXcoordinate <= EnvironmentManager.bonusSectionEndFloat)
        {
            GameManager.currentAudienceXcoordinate = EnvironmentManager.bonusSectionEndFloat + 4;
        }
        gameObject.transform.position = new Vector2(GameManager.currentAudienceXcoordinate, 0);

        // Keeps clear of the hiscore pole: within 1.5 units the coordinate moves another 3.5. In
        // the tutorial only the shared coordinate moves, not this object.
        if (Mathf.Abs(GameManager.hiscorePoleXcoordinate - GameManager.currentAudienceXcoordinate) < 1.5f)
        {
            GameManager.currentAudienceXcoordinate += 3.5f;
            if (!TutorialManager.tutorialInProgress)
            {
                gameObject.transform.position = new Vector2(GameManager.currentAudienceXcoordinate, gameObject.transform.position.y);
            }
        }
        if (!TutorialManager.tutorialInProgress)
        {
            // Collectibles within 1 unit of the final x are shifted to 1.5 units right of it so
            // they do not sit on the audience.
            foreach (Transform collectible in GameManager.instance.collectibleHolder.transform)
            {
                if (Mathf.Abs(collectible.gameObject.transform.position.x - GameManager.currentAudienceXcoordinate) < 1)
                {
                    collectible.gameObject.transform.position = new Vector2(GameManager.currentAudienceXcoordinate + 1.5f, collectible.gameObject.transform.position.y);
                }
            }
        }

        if (!TutorialManager.tutorialInProgress)
        {
            currentAudienceRequirementGesture = GameManager.instance.RequestGestureForAudience(gameObject.transform.position.x);
        }
        else
        {
            // Tutorial gestures come from a fixed table, read with the counter after the increment
            // above.
            currentAudienceRequirementGesture = TutorialManager.instance.tutorialAudienceGestures[GameManager.audienceNumber2];
        }
        // The guide arrows appear until this gesture has been satisfied five times. An unset key
        // reads as 0, so a gesture never seen before shows them in the new-gesture colour unless
        // the tutorial rule below hides them.
        if (PlayerPrefs.GetInt(currentAudienceRequirementGesture.ToString()) < 5)
        {
            gestureGuideArrow1sr.color = gestureGuideNewColor;
            gestureGuideArrow2sr.color = gestureGuideNewColor;
            // A single digit uses one centred arrow. Digits 1 to 4 map to clockwise turns of 0,
            // 90, 180 or 270 degrees, and any other digit keeps the previous rotation.
            if (currentAudienceRequirementGesture.ToString().Length == 1)
            {
                gestureGuideArrow1.transform.localPosition = new Vector2(0, 0);
                int r = 0;
                int.TryParse(currentAudienceRequirementGesture.ToString()[0].ToString(), out r);
                
                if (r == 1)
                {
                    gestureGuideArrow1.transform.eulerAngles = new Vector3(0, 0, 0);
                }
                else if (r == 2)
                {
                    gestureGuideArrow1.transform.eulerAngles = new Vector3(0, 0, -90);
                }
                else if (r == 3)
                {
                    gestureGuideArrow1.transform.eulerAngles = new Vector3(0, 0, -180);
                }
                else if (r == 4)
                {
                    gestureGuideArrow1.transform.eulerAngles = new Vector3(0, 0, -270);
                }

                gestureGuideArrow1.SetActive(true);
                gestureGuideArrow2.SetActive(false);
            }
            else
            {
                // Only the first two digits get arrows, placed 0.17 units either side of centre.
                // For example, 34 turns the left arrow 180 degrees and the right arrow 270
                // degrees.
                int r1 = 0;
                int.TryParse(currentAudienceRequirementGesture.ToString()[0].ToString(), out r1);
                int r2 = 0;
                int.TryParse(currentAudienceRequirementGesture.ToString()[1].ToString(), out r2);
                
                if (r1 == 1)
                {
                    gestureGuideArrow1.transform.eulerAngles = new Vector3(0, 0, 0);
                }
                else if (r1 == 2)
                {
                    gestureGuideArrow1.transform.eulerAngles = new Vector3(0, 0, -90);
                }
                else if (r1 == 3)
                {
                    gestureGuideArrow1.transform.eulerAngles = new Vector3(0, 0, -180);
                }
                else if (r1 == 4)
                {
                    gestureGuideArrow1.transform.eulerAngles = new Vector3(0, 0, -270);
                }

                if (r2 == 1)
                {
                    gestureGuideArrow2.transform.eulerAngles = new Vector3(0, 0, 0);
                }
                else if (r2 == 2)
                {
                    gestureGuideArrow2.transform.eulerAngles = new Vector3(0, 0, -90);
                }
                else if (r2 == 3)
                {
                    gestureGuideArrow2.transform.eulerAngles = new Vector3(0, 0, -180);
                }
                else if (r2 == 4)
                {
                    gestureGuideArrow2.transform.eulerAngles = new Vector3(0, 0, -270);
                }
                gestureGuideArrow1.transform.localPosition= new Vector2(-0.17f, 0);
                gestureGuideArrow2.transform.localPosition= new Vector2(0.17f, 0);
                gestureGuideArrow1.SetActive(true);
                gestureGuideArrow2.SetActive(true);
            }
            gestureGuideHolder.SetActive(true);
        }
        else
        {
            gestureGuideHolder.SetActive(false);
        }

        // In the tutorial the guide is hidden once the audience counter passes 6, whatever the
        // play count.
        if (TutorialManager.tutorialInProgress && GameManager.audienceNumber2 > 6)
        {
            gestureGuideHolder.SetActive(false);
        }

        // Rebuilds the digit list from scratch, e.g. 34 gives [3, 4]. Without Clear, the digit
        // left over from the last placement would stay at the front.
        gestureRequirementsForThisAudience.Clear();
        
        string allreqsStr = currentAudienceRequirementGesture.ToString();
        for (int i = 0; i < allreqsStr.Length; i++)
        {
            int r = 0;
            int.TryParse(allreqsStr[i].ToString(), out r);
            gestureRequirementsForThisAudience.Add(r);
        }

        // Exactly one bubble shows: the child whose index matches the gesture's position in
        // GameManager.allGestures. The bubble children must therefore be ordered like that list.
        foreach (Transform bubble in gestureBubbleHolder.transform)
        {
            bubble.gameObject.SetActive(false);
        }
        gestureBubbleHolder.transform.GetChild(GameManager.instance.allGestures.IndexOf(currentAudienceRequirementGesture)).gameObject.SetActive(true);
        RandomAudienceVisuals();
    }

    /// <summary>
    /// Randomises clothing colours and picks one of two looks with even odds. The torso sprite,
    /// visible head, hair and lip renderer, and glasses offset all follow that pick.
    /// </summary>
    public void RandomAudienceVisuals()
    {

        shirtRenderer.color = shirtColours[Random.Range(0, shirtColours.Count)];
        // One pants colour is shared by the pelvis and both legs.
        int s = Random.Range(0, pantColours.Count);
        pelvisRenderer.color = pantColours[s];
        leftLegRenderer.color = pantColours[s];
        rightLegRenderer.color = pantColours[s];

        int r = Random.Range(0, 2);
        if (r == 0)
        {
            shirtRenderer.sprite = maleTorso;
            maleHairRenderer.color = hairColours[Random.Range(0, hairColours.Count)];
            maleHead.SetActive(true);
            femaleHead.SetActive(false);
            hugGlasses.transform.localPosition = maleHugGlassesPosition;
        }
        else
        {
            shirtRenderer.sprite = femaleTorso;
            femaleHairRenderer.color = hairColours[Random.Range(0, hairColours.Count)];
            femaleLipRenderer.color = femaleLipColours[Random.Range(0, femaleLipColours.Count)];
            maleHead.SetActive(false);
            femaleHead.SetActive(true);
            hugGlasses.transform.localPosition = femaleHugGlassesPosition;
        }
    }

    /// <summary>
    /// Handles one directional input. It is ignored entirely during a tutorial emergency stop, and
    /// input while the player is not on an audience counts as too early.
    /// </summary>
    public void SatisfyAudience(int entryGesture)
    {
        if (!TutorialManager.emergencyStopActive)
        {
            if (PlayerScript.instance.IsPlayerOnAudience())
            {
                // A match with digits remaining consumes the head and marks the first arrow
                // correct, e.g. for 12 an input of 1 leaves [2].
                if (entryGesture == gestureRequirementsForThisAudience[0])
                {
                    if (gestureRequirementsForThisAudience.Count > 1)
                    {
                        gestureRequirementsForThisAudience.RemoveAt(0);
                        gestureGuideArrow1sr.color = gestureGuideCorrectColor;
                        gestureGuideArrow1.SetActive(true);
                    }
                    else
                    {
                        // On the last digit, a first success rewards the player and a repeat after
                        // success is a fail with the -2 marker. An audience already failed gets
                        // nothing.
                        if (!satisfied)
                        {
                            if (!failedThis)
                            {
                                satisfied = true;
                                if (TutorialManager.tutorialInProgress)
                                {
                                    TutorialManager.failedThisGestureOnceAlready = false;
                                    gameObject.GetComponent<BoxCollider2D>().enabled = false;
                                }

                                gestureGuideArrow1.SetActive(false);
                                gestureGuideArrow2.SetActive(false);
                                satisfiedCheckmark.SetActive(true);
                                gestureGuideArrow1sr.color = gestureGuideCorrectColor;
                                gestureGuideArrow2sr.color = gestureGuideCorrectColor;
                                // XP is 2 times the current bonus, truncated to int, e.g. a 1.5
                                // bonus gives 3. The tutorial gives 0.
                                float xp = 2;
                                xp *= GameManager.instance.GetCurrentExperienceBonus();
                                if (TutorialManager.tutorialInProgress)
                                {
                                    xp = 0;
                                }
                                GameManager.xpMovesThisGame += (int)xp;
                                GameManager.instance.ModifyExperience((int)xp);

                                // Increments the per-gesture success count that decides when the
                                // guide arrows stop appearing.
                                PlayerPrefs.SetInt(currentAudienceRequirementGesture.ToString(), PlayerPrefs.GetInt(currentAudienceRequirementGesture.ToString()) + 1);

                                gestureBubbleHolder.transform.GetChild(GameManager.instance.allGestures.IndexOf(GameManager.currentGestureRequirement)).GetChild(0).GetComponent<Animator>().SetInteger("State", 1);

                                DealWithHighlight(false);
                                AudioManager.instance.SatisfySound();
                                // Adds an extra sound per gesture value. Only 1 also shows the
                                // player waving.
                                if (currentAudienceRequirementGesture == 1)
                                {
                                    AudioManager.instance.WaveSwooshSounds();
                                    CollectionManager.instance.ShowPlayerWaving();
                                }
                                if (currentAudienceRequirementGesture == 2)
                                {
                                    AudioManager.instance.SelfieSound();
                                }
                                if (currentAudienceRequirementGesture == 3)
                                {
                                    AudioManager.instance.AutographSound();
                                }
                                if (currentAudienceRequirementGesture == 4)
                                {
                                    AudioManager.instance.ClapSound();
                                }
                                if (currentAudienceRequirementGesture == 12)
                                {
                                    AudioManager.instance.LaikkySound();
                                }
                                if (currentAudienceRequirementGesture == 34)
                                {
                                    AudioManager.instance.CameraFlashSound();
                                }

                                // Completing an audience advances the tutorial when it is in phase
                                // 5 or 9.
                                if (TutorialManager.currentTutorialPhaseInt == 5)
                                {
                                    TutorialManager.instance.NextTutorialPhase();
                                }
                                if (TutorialManager.currentTutorialPhaseInt == 9)
                                {
                                    TutorialManager.instance.NextTutorialPhase();
                                }
                            }
                        }
                        else
                        {
                            HandleFail(-2, -2);
                        }
                    }
                }
                else if (!satisfied)
                {
                    // A wrong input before success reports the entered value and how many digits
                    // were left.
                    HandleFail(entryGesture, gestureRequirementsForThisAudience.Count);
                }
                else
                {
                    // Input after success is reported as -2, which HandleFail treats as no failed
                    // mark.
                    HandleFail(-2, -2);
                }
            }
            else
            {
                FailTooEarly();
            }
        }
    }

    /// <summary>
    /// Enabling toggles the holder off and on so it restarts. Disabling fires Hide on its Animator
    /// rather than deactivating the holder.
    /// </summary>
    public void DealWithHighlight(bool enable)
    {

        if (enable)
        {
            highlightedHolder.SetActive(false);
            highlightedHolder.SetActive(true);
        }
        else
        {
            highlightedHolder.GetComponent<Animator>().SetTrigger("Hide");
        }
    }
    /// <summary>
    /// Costs a life for input away from any audience, outside the tutorial and invincibility.
    /// Unlike HandleFail it does not check failedThis, so each early input can cost a life.
    /// </summary>
    public void FailTooEarly()
    {
        if (!TutorialManager.tutorialInProgress)
        {
            if (GameManager.invincibilityTime <= 0)
            {
                GameManager.lives -= 1;
                // Toggling the fail indicator restarts it, then places it above the player at
                // height 2.6.
                GameManager.instance.playerFailHolder.SetActive(false);
                GameManager.instance.playerFailHolder.SetActive(true);
                GameManager.instance.playerFailHolder.transform.position = new Vector2(GameManager.instance.playerHolder.transform.position.x, 2.6f);
                if (GameManager.lives > 0)
                {
                    AudioManager.instance.ErrorSound();
                    // When items 3 and 15 are both in use, the later check wins and sets 3 instead
                    // of 2.
                    if (CollectionManager.instance.IsRequestedItemInUse(3))
                    {
                        GameManager.invincibilityTime = 2;
                        CollectionManager.instance.StartInvincibleVisuals(2);
                    }
                    if (CollectionManager.instance.IsRequestedItemInUse(15))
                    {
                        GameManager.invincibilityTime = 3;
                        CollectionManager.instance.StartInvincibleVisuals(3);
                    }
                }
            }
            // Hearts refresh on every call. At exactly 0 lives the game ends with -2 for both
            // gesture and gestures left.
            GameManager.instance.UpdateIngameHearts();
            if (GameManager.lives == 0)
            {
                GameManager.instance.EndGame(-2, -2);
            }
        }
    }
    /// <summary>
    /// Central failure path. gesture is the wrong input, -1 for walking past unsatisfied, or -2 for
    /// input after success. Nothing happens during invincibility, and the mark, arrow hiding and
    /// penalty apply only when the tutorial phase is above 9.
    /// </summary>
    public void HandleFail(int gesture, int gesturesLeft)
    {
        if (GameManager.invincibilityTime <= 0)
        {
            if (gesture != -2)
            {
                if (TutorialManager.currentTutorialPhaseInt > 9)
                {
                    failedMark.SetActive(true);
                }
            }
            if (TutorialManager.currentTutorialPhaseInt > 9)
            {
                gestureGuideArrow1.SetActive(false);
                gestureGuideArrow2.SetActive(false);
            }

            // failedThis limits the penalty to one per audience. In the tutorial no life is lost;
            // instead the tutorial is halted and told which audience failed.
            if (!failedThis)
            {
                if (TutorialManager.currentTutorialPhaseInt > 9)
                {
                    failedThis = true;
                    if (!TutorialManager.tutorialInProgress)
                    {
                        GameManager.lives -= 1;
                    }
                    else
                    {
                        TutorialManager.instance.TutorialEmergencyStop(gesture);
                        TutorialManager.instance.failedAudience = gameObject;
                    }
                    if (GameManager.lives > 0)
                    {
                        // In the tutorial the error sound is skipped for an already satisfied
                        // audience.
                        if (TutorialManager.tutorialInProgress)
                        {
                            if (!satisfied)
                            {
                                AudioManager.instance.ErrorSound();
                            }
                        }
                        else
                        {
                            AudioManager.instance.ErrorSound();
                        }

                        // Same item rule as FailTooEarly: item 15 overrides item 3 if both are
                        // active.
                        if (CollectionManager.instance.IsRequestedItemInUse(3))
                        {
                            GameManager.invincibilityTime = 2;
                            CollectionManager.instance.StartInvincibleVisuals(2);
                        }
                        if (CollectionManager.instance.IsRequestedItemInUse(15))
                        {
                            GameManager.invincibilityTime = 3;
                            CollectionManager.instance.StartInvincibleVisuals(3);
                        }
                    }
                }
            }
            GameManager.instance.UpdateIngameHearts();
            // At 0 lives the current gesture requirement is recorded before EndGame receives the
            // failing input and the digits left.
            if (GameManager.lives == 0)
            {
                GameManager.lastGestureFail = GameManager.currentGestureRequirement;
                GameManager.instance.EndGame(gesture, gesturesLeft);
            }
        }
    }
    /// <summary>
    /// Leaving unsatisfied counts as a walk-past fail with -1, except while reverse is active. The
    /// highlight hides either way.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        if (GameManager.gameOn && col.gameObject.tag == "Player")
        {
            GameManager.onAudience = false;
            if (!satisfied && !GameManager.reverseActive)
            {
                HandleFail(-1, -1);
            }
            DealWithHighlight(false);
        }
    }
    /// <summary>
    /// Entering marks the player as on an audience and shows the highlight, except while reverse is
    /// active.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (GameManager.gameOn && col.gameObject.tag == "Player")
        {
            GameManager.onAudience = true;
            if (!GameManager.reverseActive)
            {
                DealWithHighlight(true);
            }
        }
    }
}
