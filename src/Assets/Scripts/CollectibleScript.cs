/*
 * Places one reusable pickup along the run and pays out its reward when the player touches it.
 * ResetCollectible moves the shared GameManager.currentCollectibleXcoordinate forward by a random
 * gap that depends on which items are in use, shortens that gap inside the bonus section and snaps
 * to the section's start when the gap would cross it, then picks a coin or XP crystal tier gated
 * by theme index. It then shifts the spot clear of audience members and moves the object there
 * after a short delay. Collect, reached from the player trigger, credits currency or experience
 * for the stored collectibleType and then calls ResetCollectible, so the same object is recycled
 * rather than destroyed.
 */
using System;
using System.Collections;
using UnityEngine;
 
public class CollectibleScript : MonoBehaviour
{
    public Animator collectibleAnimator;
    public SpriteRenderer collectibleSpriteRenderer;
    public Sprite bronzeCoinSprite;
    public Sprite silverCoinSprite;
    public Sprite goldenCoinSprite;
    public Sprite xpCrystalSprite;
    public Sprite purpleXpCrystalSprite;
    public Sprite whiteXpCrystalSprite;
    /// <summary>
    /// Stays empty until the first ResetCollectible; Collect with an empty type grants nothing but
    /// still resets the pickup.
    /// </summary>
    private string collectibleType = string.Empty;
 
    public void ResetCollectible()
    {
        // The integer Range excludes its upper bound, so this gives 0 to 100; with coinChance 90,
        // the values 0 to 89 give a coin.
        int randomChance = UnityEngine.Random.Range(0, 101);
        Sprite selectedSprite = null;
        int coinChance = 90;
        // Item 7 lowers the coin share to 70, which leaves more rolls for XP crystals.
        if (CollectionManager.instance.IsRequestedItemInUse(7))
        {
            coinChance = 70;
        }
        // distanceUpdated lets only the first matching branch set toAdd. With item 2 alone, the
        // gap is 15 to 30 and the later else is skipped. With neither item, the else-if sets 20 to
        // 40. With item 12 alone, the else-if fails and the item-12 branch sets 10 to 25.
        bool distanceUpdated = false;
        float toAdd = 0f;
        bool isPlayerInBonusSection = false;
        // The bonus-section test uses the collectible's last position, not the player's.
        if (GameManager.currentCollectibleXcoordinate >= EnvironmentManager.bonusSectionStartFloat && GameManager.currentCollectibleXcoordinate <= EnvironmentManager.bonusSectionEndFloat)
        {
            isPlayerInBonusSection = true;
        }
        if (CollectionManager.instance.IsRequestedItemInUse(2) && CollectionManager.instance.IsRequestedItemInUse(12))
        {
            if (!distanceUpdated)
            {
                distanceUpdated = true;
                toAdd = UnityEngine.Random.Range(8f, 20f);
            }
        }
        else
        {
            if (CollectionManager.instance.IsRequestedItemInUse(2))
            {
                if (!distanceUpdated)
                {
                    distanceUpdated = true;
                    toAdd = UnityEngine.Random.Range(15f, 30f);
                }
            }
            else if (!CollectionManager.instance.IsRequestedItemInUse(12) && !distanceUpdated)
            {
                distanceUpdated = true;
                toAdd = UnityEngine.Random.Range(20f, 40f);
            }
            if (CollectionManager.instance.IsRequestedItemInUse(12))
            {
                if (!distanceUpdated)
                {
                    distanceUpdated = true;
                    toAdd = UnityEngine.Random.Range(10f, 25f);
                }
            }
            else
            {
                if (!distanceUpdated)
                {
                    distanceUpdated = true;
                    toAdd = UnityEngine.Random.Range(20f, 40f);
                }
            }
        }
        // Inside the bonus section the gap shrinks to a tenth, so a 30 unit step becomes 3.
        if (isPlayerInBonusSection)
        {
            toAdd *= 0.1f;
        }
        // A step that would enter the bonus section from before it lands one unit past the section
        // start instead. For example, with the start at 100, x at 95 and a gap of 10, the new x is
        // 101.
        if (GameManager.currentCollectibleXcoordinate < EnvironmentManager.bonusSectionStartFloat && (GameManager.currentCollectibleXcoordinate + toAdd) >= EnvironmentManager.bonusSectionStartFloat)
        {
            GameManager.currentCollectibleXcoordinate = EnvironmentManager.bonusSectionStartFloat + 1f;
            toAdd = 0f;
        }
        GameManager.currentCollectibleXcoordinate += toAdd;
        // Theme 0 forces randomChance to 0, and coinChance is at least 70, so that theme yields
        // only coins.
        if (EnvironmentManager.selectedThemeInt == 0)
        {
            randomChance = 0;
        }
        int selectedThemeInt = EnvironmentManager.selectedThemeInt;
        if (randomChance < coinChance)
        {
            // A roll from 0 to 84 can only give bronze. A roll from 0 to 94 also allows silver (85
            // to 94), and 0 to 100 also allows gold (95 to 100). When both theme checks pass, the
            // later roll replaces the earlier one.
            int coinRandomValue = UnityEngine.Random.Range(0, 85);
            if (selectedThemeInt >= EnvironmentManager.silverCoinThemeIndexRequirement)
            {
                coinRandomValue = UnityEngine.Random.Range(0, 95);
            }
            if (selectedThemeInt >= EnvironmentManager.goldCoinThemeIndexRequirement)
            {
                coinRandomValue = UnityEngine.Random.Range(0, 101);
            }
            if (coinRandomValue < 85)
            {
                collectibleType = "BronzeCoin";
            }
            else
            {
                if (coinRandomValue < 95)
                {
                    collectibleType = "SilverCoin";
                }
                else
                {
                    collectibleType = "GoldCoin";
                }
            }
            if (collectibleType == "BronzeCoin")
            {
                selectedSprite = bronzeCoinSprite;
            }
            if (collectibleType == "SilverCoin")
            {
                selectedSprite = silverCoinSprite;
            }
            if (collectibleType == "GoldCoin")
            {
                selectedSprite = goldenCoinSprite;
            }
        }
        else
        {
            // Crystals use the same 85 and 95 thresholds as coins, with their own theme
            // requirements.
            int diamondRandomValue = UnityEngine.Random.Range(0, 85);
            if (selectedThemeInt >= EnvironmentManager.purpleXpDiamondThemeIndexRequirement)
            {
                diamondRandomValue = UnityEngine.Random.Range(0, 95);
            }
            if (selectedThemeInt >= EnvironmentManager.whiteXpDiamondThemeIndexRequirement)
            {
                diamondRandomValue = UnityEngine.Random.Range(0, 101);
            }
            if (diamondRandomValue < 85)
            {
                collectibleType = "XpCrystal";
            }
            else
            {
                if (diamondRandomValue < 95)
                {
                    collectibleType = "XpCrystalPurple";
                }
                else
                {
                    collectibleType = "XpCrystalWhite";
                }
            }
            if (collectibleType == "XpCrystal")
            {
                selectedSprite = xpCrystalSprite;
            }
            if (collectibleType == "XpCrystalPurple")
            {
                selectedSprite = purpleXpCrystalSprite;
            }
            if (collectibleType == "XpCrystalWhite")
            {
                selectedSprite = whiteXpCrystalSprite;
            }
        }
        // Any audience child within 1.3 units pushes the spot to 1.5 units past that child.
        // Children are checked in order once, so a later push is not rechecked against earlier
        // children.
        foreach (Transform follower in GameManager.instance.audienceHolder.transform)
        {
            if (UnityEngine.Mathf.Abs(follower.gameObject.transform.position.x - GameManager.currentCollectibleXcoordinate) < 1.3f)
            {
                GameManager.currentCollectibleXcoordinate = follower.gameObject.transform.position.x + 1.5f;
            }
        }
        // The final coordinate is passed by value, so later changes to the shared coordinate do
        // not alter this pending move.
        StartCoroutine(MoveCollectibleWithDelay(GameManager.currentCollectibleXcoordinate, selectedSprite));
    }
 
    private IEnumerator MoveCollectibleWithDelay(float coordX, Sprite selectedSprite)
    {
        // The 0.3 second wait leaves the pickup at its old spot while the State 1 animation set in
        // Collect plays; only afterwards does it jump, swap sprite and return to State 0.
        yield return new WaitForSeconds(0.3f);
        gameObject.transform.position = new Vector2(coordX, 0f);
        this.collectibleSpriteRenderer.sprite = selectedSprite;
        this.collectibleAnimator.SetInteger("State", 0);
    }
 
    private void OnTriggerEnter2D(Collider2D col)
    {
        // Only colliders tagged "Player" trigger a pickup.
        if (col.gameObject.tag == "Player")
        {
            Collect();
        }
    }
 
    public void Collect()
    {
        if (collectibleType == "BronzeCoin")
        {
            int coinModifier = 1;
            // The piggy bank doubles each coin value, giving bronze 2, silver 10 and gold 20. The
            // per-game counters add this value, not a pickup count.
            if (PlayerPrefs.GetInt("HasPurchasedPiggyBank") == 1)
            {
                coinModifier *= 2;
            }
            GameManager.coinsBronzeThisGame += coinModifier;
            GameManager.instance.ModifyCurrency(coinModifier);
        }
        if (collectibleType == "SilverCoin")
        {
            int coinModifier = 5;
            if (PlayerPrefs.GetInt("HasPurchasedPiggyBank") == 1)
            {
                coinModifier *= 2;
            }
            GameManager.coinsSilverThisGame += coinModifier;
            GameManager.instance.ModifyCurrency(coinModifier);
        }
        if (collectibleType == "GoldCoin")
        {
            int coinModifier = 10;
            if (PlayerPrefs.GetInt("HasPurchasedPiggyBank") == 1)
            {
                coinModifier *= 2;
            }
            GameManager.coinsGoldThisGame += coinModifier;
            GameManager.instance.ModifyCurrency(coinModifier);
        }
        if (collectibleType == "XpCrystal")
        {
            float modifiedAmount = 50f;
            // The base XP is multiplied by the bonus and truncated to int. For example, 50 × 1.33
            // = 66.5 gives 66. The same cast feeds both the counter and ModifyExperience, so they
            // stay equal.
            modifiedAmount *= GameManager.instance.GetCurrentExperienceBonus();
            GameManager.xpGemsThisGame += (int)modifiedAmount;
            GameManager.instance.ModifyExperience((int)modifiedAmount);
            AudioManager.instance.XpCollectSound();
        }
        if (collectibleType == "XpCrystalPurple")
        {
            float modifiedAmount = 250f;
            modifiedAmount *= GameManager.instance.GetCurrentExperienceBonus();
            GameManager.xpGemsThisGame += (int)modifiedAmount;
            GameManager.instance.ModifyExperience((int)modifiedAmount);
            AudioManager.instance.XpCollectSound();
        }
        if (collectibleType == "XpCrystalWhite")
        {
            float modifiedAmount = 500f;
            modifiedAmount *= GameManager.instance.GetCurrentExperienceBonus();
            GameManager.xpGemsThisGame += (int)modifiedAmount;
            GameManager.instance.ModifyExperience((int)modifiedAmount);
            AudioManager.instance.XpCollectSound();
        }
        // State 1 is set before ResetCollectible because the reset's move and sprite change are
        // deferred by the coroutine.
        this.collectibleAnimator.SetInteger("State", 1);
        ResetCollectible();
    }
}
