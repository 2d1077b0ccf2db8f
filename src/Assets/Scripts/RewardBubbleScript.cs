/*
 * Shows a coin or XP reward bubble and, on its first click, credits that amount to the player
 * through GameManager. The same click adds the amount to the chest-opening running totals and
 * decrements the shared bubblesLeftToPop counter. ResetReward arms and lays out the bubble. A
 * click plays a pop animation and deactivates the object after 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RewardBubbleScript : MonoBehaviour
{
    public string rewardType;
    public int rewardAmount;
    public Text rewardAmountText;
    public Image rewardSymbolImage;
    public Sprite rewardXpSprite;
    public Sprite rewardCoinSprite;

    bool collected;

    public Animator ballScaleAnimator;

    public void ResetReward(string type, int amount)
    {
        collected = false;
        // Places the bubble at a random x from -100 to 100 and y -350 in its parent's anchored
        // space.
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-100f, 100f), -350);
        rewardType = type;
        rewardAmount = amount;
        rewardAmountText.text = amount + "";
        // Amounts of four or more characters, such as 1500, get the smaller 50 font; 999 keeps 60.
        if (rewardAmountText.text.Length > 3)
        {
            rewardAmountText.fontSize = 50;
        }
        else
        {
            rewardAmountText.fontSize = 60;
        }

        // Types other than "Coin" or "Xp" keep whatever sprite was shown before.
        if (type == "Coin")
        {
            rewardSymbolImage.sprite = rewardCoinSprite;
            GameManager.instance.FixImageSize(rewardSymbolImage, 100, 100);
        }

        if (type == "Xp")
        {
            rewardSymbolImage.sprite = rewardXpSprite;
            GameManager.instance.FixImageSize(rewardSymbolImage, 100, 100);
        }
    }

    public void ClickRewardBubble()
    {
        // Prevents double crediting while the pop animation and delay are still running.
        if (collected)
        {
            return;
        }

        collected = true;

        if (rewardType == "Coin")
        {
            GameManager.instance.ModifyCurrency(rewardAmount);
            GameManager.chestCollectedCoinsAmount += rewardAmount;
        }

        if (rewardType == "Xp")
        {
            GameManager.instance.ModifyExperience(rewardAmount);
            GameManager.chestCollectecXpAmount += rewardAmount;
            AudioManager.instance.XpCollectSound();
        }

        GameManager.instance.UpdateChestOpeningAmounts();

		GameManager.bubblesLeftToPop--;
		// Only the click that brings the shared counter to exactly zero ends the chest opening.
		if (GameManager.bubblesLeftToPop == 0)
		{
			GameManager.chestOpeningInProgress = false;
			GameManager.instance.PickedLastBubble();
		}

        AudioManager.instance.RewardBubblePopSound();
        ballScaleAnimator.SetInteger("State", 1);
        StartCoroutine(DisableWithDelay());
    }

    IEnumerator DisableWithDelay()
    {
        yield return new WaitForSeconds(0.2f);
        gameObject.SetActive(false);
    }
}
