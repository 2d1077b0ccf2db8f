/*
 * Plays the bonus-section enter or exit sound when the player touches this pillar; the enter flag
 * picks which.
 */
using UnityEngine;

public class BonusLevelPillarScript : MonoBehaviour
{
    public bool enter;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (enter)
            {
                AudioManager.instance.BonusSectionEnterSound();
            }
            else
            {
                AudioManager.instance.BonusSectionExitSound();
            }
        }
    }
}
