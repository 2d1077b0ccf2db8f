/*
 * Central sound player, reached through the static instance set in Awake. Most methods fire a clip
 * once on mainSource with PlayOneShot, which layers over clips still playing. Coroutines schedule
 * timed sequences such as chest and gift openings, and two dedicated sources raise their pitch
 * with each call until a reset method lowers it again. The welcome-screen toggles flip the MusicOn
 * and AudioOn PlayerPrefs flags, apply the matching mute, and swap the muted and unmuted icons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if more than one AudioManager wakes, the last one wins.
    /// </summary>
    public static AudioManager instance;
    public AudioSource mainSource;
    /// <summary>
    /// Its volume is switched between 0 and maxMusicVolume by the music mute methods.
    /// </summary>
    public AudioSource musicSource;
    /// <summary>
    /// These have their own sources because their pitch rises per call; sharing mainSource would
    /// shift every other sound played on it.
    /// </summary>
    public AudioSource rewardBubbleSource;
    public AudioSource afterGameRewardSource;
    public AudioClip satisfySoundClip;
    public AudioClip gameOverSoundClip;
    public AudioClip coinCollectClip;
    public AudioClip xpCollectClip;
    public AudioClip scrollTickClip;
    public AudioClip purchaseClip;
    public AudioClip purchaseWithCoinsClip;
    public AudioClip clapClip;
    public AudioClip selfieClip;
    public AudioClip waveSwooshClip;
    public AudioClip cameraFlashClip;
    public AudioClip autographClip;
    public AudioClip laikkyClip;
    public AudioClip buttonClickClip;
    public AudioClip rewardBubblePopClip;
    public AudioClip chestOpeningKick;
    public AudioClip chestOpeningKick2;
    public AudioClip chestOpeningOpen;
    public AudioClip chestOpeningOpen2;
    public AudioClip giftOpeningKick;
    public AudioClip giftOpeningKick2;
    public AudioClip giftOpeningOpen;
    public AudioClip giftOpeningOpen2;
    public AudioClip giftOpeningOpen3;
    public AudioClip errorClip;
    public AudioClip crownClip;
    public AudioClip startGameClip;
    public AudioClip selectItemClip;
    public AudioClip doesntOwnClip;
    public AudioClip newHiscoreOnEndScreenClip;
    public AudioClip newHiscoreOnEndScreenClip2;
    public AudioClip noHiscoreOnEndScreenClip;
    public AudioClip afterGameRewardClip;
    public AudioClip finishChestOpeningClip;
    public List<AudioClip> plopClips;
    public AudioClip notificationClip;
    public AudioClip languageBallClip;
    public AudioClip enterBonusSectionClip;
    public AudioClip exitBonusSectionClip;

    public AudioClip rewardScreenAudioTick;
    public AudioClip itemSelectorScreenAudioTick;

    /// <summary>
    /// Volume restored by UnmuteMusic.
    /// </summary>
    private float maxMusicVolume = 0.6f;

    //Button
    public GameObject welcomeScreenAudioMuted;
    public GameObject welcomeScreenAudioUnmuted;
    public GameObject welcomeScreenMusicMuted;
    public GameObject welcomeScreenMusicUnmuted;

    void Awake()
    {
        instance = this;
    }

    public void BonusSectionEnterSound()
    {
        mainSource.PlayOneShot(enterBonusSectionClip, 1);
    }
    public void BonusSectionExitSound()
    {
        mainSource.PlayOneShot(exitBonusSectionClip, 1);
    }
    

    public void LanguageBallSound()
    {
        mainSource.PlayOneShot(languageBallClip, 1);
    }
    public void NotificationSound()
    {
        mainSource.PlayOneShot(notificationClip, 1);
    }
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so any clip in the list can play, but the
    /// list must not be empty.
    /// </summary>
    public void PlayRandomPlop()
    {
        mainSource.PlayOneShot(plopClips[Random.Range(0, plopClips.Count)], 1);
    }
    public void FinishChestOpening()
    {
        mainSource.PlayOneShot(finishChestOpeningClip, 1);
    }
    /// <summary>
    /// Start pitch for the after-game reward run. RewardSound adds 0.05 per call, so the fourth
    /// reward plays at 1.0.
    /// </summary>
    public void RestoreAfterGamePitch()
    {
        afterGameRewardSource.pitch = 0.8f;
    }
    public void RewardSound()
    {
        afterGameRewardSource.pitch += 0.05f;
        afterGameRewardSource.PlayOneShot(afterGameRewardClip, 1);
    }
    public void EndScreenNoHiscoreSound()
    {
        mainSource.PlayOneShot(noHiscoreOnEndScreenClip, 1);
    }
    public void EndScreenHiscoreSound()
    {
        mainSource.PlayOneShot(newHiscoreOnEndScreenClip, 1);
        mainSource.PlayOneShot(newHiscoreOnEndScreenClip2, 1);
    }

    public void SelectItemSound()
    {
        mainSource.PlayOneShot(selectItemClip, 1);
    }
    public void DoesntOwnSound()
    {
        mainSource.PlayOneShot(doesntOwnClip, 1);
    }
    public void StartGameSound()
    {
        mainSource.PlayOneShot(startGameClip, 1);
    }
    public void CrownSound()
    {
        mainSource.PlayOneShot(crownClip, 1);
    }
    public void ErrorSound()
    {
        mainSource.PlayOneShot(errorClip, 1);
    }
    public void ChestOpeningSounds()
    {
        StartCoroutine(ChestOpeningOrder());
    }
    /// <summary>
    /// Two layered kicks, a second pair 0.7 s later, then the open clips 0.65 s after that, about
    /// 1.35 s in all.
    /// </summary>
    IEnumerator ChestOpeningOrder()
    {
        mainSource.PlayOneShot(chestOpeningKick, 1);
        mainSource.PlayOneShot(chestOpeningKick2, 1);
        yield return new WaitForSeconds(0.7f);
        mainSource.PlayOneShot(chestOpeningKick, 1);
        mainSource.PlayOneShot(chestOpeningKick2, 1);
        yield return new WaitForSeconds(0.65f);
        mainSource.PlayOneShot(chestOpeningOpen, 1);
        mainSource.PlayOneShot(chestOpeningOpen2, 1);
    }
    public void GifttOpeningSounds()
    {
        StartCoroutine(GiftOpeningOrder());
    }
    /// <summary>
    /// Same timing as the chest sequence, with three layered open clips.
    /// </summary>
    IEnumerator GiftOpeningOrder()
    {
        mainSource.PlayOneShot(giftOpeningKick, 1);
        mainSource.PlayOneShot(giftOpeningKick2, 1);
        yield return new WaitForSeconds(0.7f);
        mainSource.PlayOneShot(giftOpeningKick, 1);
        mainSource.PlayOneShot(giftOpeningKick2, 1);
        yield return new WaitForSeconds(0.65f);
        mainSource.PlayOneShot(giftOpeningOpen, 1);
        mainSource.PlayOneShot(giftOpeningOpen2, 1);
        mainSource.PlayOneShot(giftOpeningOpen3, 1);
    }
    /// <summary>
    /// Reward bubble pops start at 0.75 and climb 0.05 each, so the fifth pop plays at 1.0.
    /// </summary>
    public void ResetRewardBubblePitch()
    {
        rewardBubbleSource.pitch = 0.75f;
    }
    public void RewardBubblePopSound()
    {
        rewardBubbleSource.pitch += 0.05f;
        rewardBubbleSource.PlayOneShot(rewardBubblePopClip, 1);
    }
    public void ButtonClickSound()
    {
        mainSource.PlayOneShot(buttonClickClip, 1);
    }
    public void AutographSound()
    {
        mainSource.PlayOneShot(autographClip, 0.7f);
    }
    public void LaikkySound()
    {
        mainSource.PlayOneShot(laikkyClip, 1f);
    }
    public void ClapSound()
    {
        mainSource.PlayOneShot(clapClip, 1);
    }
    public void SelfieSound()
    {
        mainSource.PlayOneShot(selfieClip, 1);
    }
    public void CameraFlashSound()
    {
        mainSource.PlayOneShot(cameraFlashClip, 1);
    }
    public void SwooshSound()
    {
        mainSource.PlayOneShot(waveSwooshClip, 0.8f);
    }
    public void WaveSwooshSounds()
    {
        StartCoroutine(WaveOrder());
    }
    /// <summary>
    /// Two half-volume swooshes 0.4 s apart.
    /// </summary>
    IEnumerator WaveOrder()
    {
        mainSource.PlayOneShot(waveSwooshClip, 0.5f);
        yield return new WaitForSeconds(0.4f);
        mainSource.PlayOneShot(waveSwooshClip, 0.5f);
    }

    public void PurchaseWithCoinsSound()
    {
        mainSource.PlayOneShot(purchaseWithCoinsClip, 1);
    }
    public void PurchaseSound()
    {
        mainSource.PlayOneShot(purchaseClip, 1);
    }
    public void ScrollTickSound()
    {
        mainSource.PlayOneShot(scrollTickClip, 1);
    }
    public void CoinCollectSound()
    {
        mainSource.PlayOneShot(coinCollectClip, 1);
    }
    public void XpCollectSound()
    {
        mainSource.PlayOneShot(xpCollectClip, 1);
    }
    public void SatisfySound()
    {
        mainSource.PlayOneShot(satisfySoundClip, 1);
    }
    public void GameOverSound()
    {
        mainSource.PlayOneShot(gameOverSoundClip, 1);
    }
    /// <summary>
    /// AudioListener.volume is global, so this silences every source, music included.
    /// </summary>
    public void MuteAudio()
    {
        AudioListener.volume = 0;
    }
    public void UnmuteAudio()
    {
        AudioListener.volume = 1;
    }
    public void MuteMusic()
    {
        musicSource.volume = 0;
    }
    public void UnmuteMusic()
    {
        musicSource.volume = maxMusicVolume;
    }

    /// <summary>
    /// Started by name so StopCoroutine can cancel a sequence still running; a quick second call
    /// restarts the ticks instead of overlapping them.
    /// </summary>
    public void RewardScreenAudio()
    {
        StopCoroutine("RewardScreenAudioOrder");
        StartCoroutine("RewardScreenAudioOrder");
    }
    IEnumerator RewardScreenAudioOrder()
    {
        // Also steps up the after-game reward pitch through RewardSound.
        RewardSound();
        float time = 0.15f;
        mainSource.PlayOneShot(rewardScreenAudioTick, 1);
        yield return new WaitForSeconds(time);
        mainSource.PlayOneShot(rewardScreenAudioTick, 1);
        yield return new WaitForSeconds(time);
        mainSource.PlayOneShot(rewardScreenAudioTick, 1);
        yield return new WaitForSeconds(time);
        mainSource.PlayOneShot(rewardScreenAudioTick, 1);
    }

    public void ItemSelectorAudio(int amountOfTicks)
    {
        StartCoroutine(ItemSelectorAudioOrder(amountOfTicks));
    }
    /// <summary>
    /// Plays one tick plus one per extra count up to four, 0.15 s apart. For example, 3 gives ticks
    /// at 0, 0.15 and 0.3 s. A count of 0 or less still plays one, and anything above 4 is capped
    /// at four.
    /// </summary>
    IEnumerator ItemSelectorAudioOrder(int amountOfTicks)
    {
        float time = 0.15f;
        mainSource.PlayOneShot(itemSelectorScreenAudioTick, 1);
        yield return new WaitForSeconds(time);
        if (amountOfTicks > 1)
        {
            mainSource.PlayOneShot(itemSelectorScreenAudioTick, 1);
            yield return new WaitForSeconds(time);
            if (amountOfTicks > 2)
            {
                mainSource.PlayOneShot(itemSelectorScreenAudioTick, 1);
                yield return new WaitForSeconds(time);
                if (amountOfTicks > 3)
                {
                    mainSource.PlayOneShot(itemSelectorScreenAudioTick, 1);
                    yield return new WaitForSeconds(time);
                }
            }
        }
    }

    public void WelcomeScreenMusicOnOff()
    {
        // An unset MusicOn reads 0, so the first press turns music on. Each press stores the new
        // state and shows only the matching icon.
        if (PlayerPrefs.GetInt("MusicOn") == 1)
        {
            PlayerPrefs.SetInt("MusicOn", 0);
            instance.MuteMusic();
            welcomeScreenMusicMuted.SetActive(true);
            welcomeScreenMusicUnmuted.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("MusicOn", 1);
            instance.UnmuteMusic();
            welcomeScreenMusicMuted.SetActive(false);
            welcomeScreenMusicUnmuted.SetActive(true);
        }
    }
    public void WelcomeScreenAudioOnOff()
    {
        // Mirrors the music toggle, but mutes all audio through AudioListener.
        if (PlayerPrefs.GetInt("AudioOn") == 1)
        {
            PlayerPrefs.SetInt("AudioOn", 0);
            instance.MuteAudio();
            welcomeScreenAudioMuted.SetActive(true);
            welcomeScreenAudioUnmuted.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("AudioOn", 1);
            instance.UnmuteAudio();
            welcomeScreenAudioMuted.SetActive(false);
            welcomeScreenAudioUnmuted.SetActive(true);
        }
    }
}
