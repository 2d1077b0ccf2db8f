/*
 * Drives the level's visual theme: it saves which theme is selected, sets each row of the
 * theme-selection list to locked or unlocked from a score stored in PlayerPrefs, recolors the
 * spawn area, and hands out sprites for wall, pole, rope and misc pieces as they are placed. Every
 * per-theme list is indexed by the same theme number, and the selection rows are matched to that
 * number by their sibling order. A bonus section, bounded by the static start and end x values and
 * graded by selectedBonusLevelInt, swaps in bonus sprites for pieces inside or near it and is
 * marked by two pillars. While GameManager.longRosesOn is set, theme 9 is used for the visuals
 * whatever the selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class EnvironmentManager : MonoBehaviour
{
  /// <summary>
  /// Last instance to run Awake; null until then.
  /// </summary>
  public static EnvironmentManager instance;
  void Awake()
  {
    instance = this;
  }

  // SPAWN VARIABLES //
  public List<int> themeLevelRequirements;
  /// <summary>
  /// Parent of the theme rows. UpdateThemeSelectionn treats each child's sibling index as its theme
  /// index in themeLevelRequirements and the other theme lists, so the row order must match those
  /// lists.
  /// </summary>
  public GameObject themeContentHolder;

  //selectedTheme
  public static int selectedThemeInt = 1;

  // BONUS COORD THEMES //
  public static int greenXpDiamondThemeIndexRequirement = 1;
  /// <summary>
  /// A row whose theme index is at least a threshold shows the matching badge in
  /// UpdateThemeSelectionn. Theme 4, for example, shows the green and purple diamonds and the
  /// bronze and silver coins, but not the white diamond or the gold coin.
  /// </summary>
  public static int purpleXpDiamondThemeIndexRequirement = 4;
  public static int whiteXpDiamondThemeIndexRequirement = 8;
   
  public static int silverCoinThemeIndexRequirement = 2;
  public static int goldCoinThemeIndexRequirement = 6;
  public static int bronzeCoinThemeIndexRequirement = 0;

  public static int bronzeBonusCoordRequirement = 250;
  public static int silverBonusCoordRequirement = 1000;
  public static int goldBonusCoordRequirement = 2000;

  /// <summary>
  /// World x bounds of the bonus section, compared with piece positions in requestThemeSprite; both
  /// start at 0.
  /// </summary>
  public static float bonusSectionStartFloat;
  public static float bonusSectionEndFloat;
  /// <summary>
  /// 0 means no bonus section; 1, 2 and 3 select the bronze, silver and gold sprite sets.
  /// </summary>
  public static int selectedBonusLevelInt;
  public Sprite bronzeBonusWallSprite;
  public Sprite silverBonusWallSprite;
  public Sprite goldBonusWallSprite;
  public Sprite bronzeBonusPole;
  public Sprite silverBonusPole;
  public Sprite goldBonusPole;
  public Sprite bronzeBonusRope;
  public Sprite silverBonusRope;
  public Sprite goldBonusRope;
  public List<Sprite> bronzeBonusMiscs;
  public List<Sprite> silverBonusMiscs;
  public List<Sprite> goldBonusMiscs;
  public GameObject bonusSectionPillar1;
  public GameObject bonusSectionPillar2;


  //swap in other sprites for this object to get a new theme
  public List<SpriteRenderer> spawnWalls;
  public List<string> themeNames;
  public List<string> themeNamesEnglish;
  public List<string> themeDescriptions;
  public List<Sprite> themePreviews;
  public List<Sprite> themeWalls;
 
  public List<Color> themeCarpetBaseColors;
  public List<Color> themeCarpetTopColors;
  public List<Color> themeGroundColors;
  public List<Color> themeUndergroundColors;

  public List<Sprite> themePoles;
  public List<Sprite> themeRopes;
  public List<Sprite> theme1miscs;
  public List<Sprite> theme2miscs;
  public List<Sprite> theme3miscs;
  public List<Sprite> theme4miscs;
  public List<Sprite> theme5miscs;
  public List<Sprite> theme6miscs;
  public List<Sprite> theme7miscs;
  public List<Sprite> theme8miscs;
  public List<Sprite> theme9miscs;
  public List<Sprite> theme10miscs;

  public List<Sprite> roseMiscs;
  
  public SpriteRenderer themeCarpetTopSr;
  public SpriteRenderer themeCarpetBaseSr;
  public SpriteRenderer themeGround;

  public Color unlockedColor;
  public Color lockedColor;

  public Color themeSelectionDarkerColor;

  /// <summary>
  /// Shows both pillars at the section's start and end x, with local y 0, only when a bonus level
  /// is set, and hides them otherwise. The pillars do not follow the static bounds by themselves,
  /// so this must run again after the bounds change.
  /// </summary>
  public void UpdateBonusPillars()
  {
    if(selectedBonusLevelInt > 0)
    {
      bonusSectionPillar1.SetActive(true);
      bonusSectionPillar2.SetActive(true);

      bonusSectionPillar1.transform.localPosition = new Vector2(bonusSectionStartFloat, 0);
      bonusSectionPillar2.transform.localPosition = new Vector2(bonusSectionEndFloat, 0);
    }
    else
    {
      bonusSectionPillar1.SetActive(false);
      bonusSectionPillar2.SetActive(false);
    }
  }

  /// <summary>
  /// Recolors the spawn walls, carpet, ground and camera background for one theme. longRosesOn
  /// replaces the argument with 9, so these lists need at least ten entries, and any list shorter
  /// than index + 1 throws.
  /// </summary>
  public void UpdateSpawnWalls(int index)
  {
    if(GameManager.longRosesOn)
    {
      index = 9;
    }

    foreach (SpriteRenderer item in spawnWalls)
    {
      item.sprite = themeWalls[index];
    }

    themeCarpetBaseSr.color = themeCarpetBaseColors[index];
    themeCarpetTopSr.color = themeCarpetTopColors[index];
    themeGround.color = themeGroundColors[index];
    Camera.main.backgroundColor = themeUndergroundColors[index];
  }

  public void ChangeSelectedTheme(int index)
  {
    // Selects the theme only when the integer stored under DataManager.RSh reaches that theme's
    // requirement. With 1200 stored and a requirement of 1500, the not-owned sound plays and the
    // selection stays as it was. The select sound plays only on a real change, but a reselect
    // still saves the choice and refreshes the list. Multipliers are recomputed in both branches.
    if (PlayerPrefs.GetInt(DataManager.RSh) >= themeLevelRequirements[index])
    {
      if (selectedThemeInt != index)
      {
        AudioManager.instance.SelectItemSound();
      }
      selectedThemeInt = index;
      PlayerPrefs.SetInt("SelectedThemeInt", selectedThemeInt);
      UpdateThemeSelectionn();
    }
    else
    {
      AudioManager.instance.DoesntOwnSound();
    }
    GameManager.instance.UpdateCoinAndExperienceMultipliers();
  }

  /// <summary>
  /// Rebuilds every theme row from saved progress. The row layout is fixed by child index: 1 holds
  /// the name text, 2 the unlocked panel, 3 the preview, 4 the selection marker, 5 the lock panel
  /// and 7 the badge group. Reordering those children in the hierarchy breaks these lookups.
  /// </summary>
  public void UpdateThemeSelectionn()
  {
    foreach (Transform item in themeContentHolder.transform)
    {
      bool unlocked = false;
      int childInt = item.GetSiblingIndex();

      //darken background color on even indexes
      if((childInt + 1) % 2 == 0)
      {
        // (childInt + 1) % 2 == 0 holds for indexes 1, 3, 5 and so on, which is every second row
        // counting from one. Nothing here resets the color of the other rows.
        item.GetChild(0).GetComponent<Image>().color = themeSelectionDarkerColor;
      }

      // Same unlock test as ChangeSelectedTheme.
      if (PlayerPrefs.GetInt(DataManager.RSh) >= themeLevelRequirements[childInt])
      {
        unlocked = true;
      }

      Image pic = item.GetChild(3).GetChild(0).GetComponent<Image>();
      pic.sprite = themePreviews[childInt];

      GameManager.instance.FixImageSize(pic, 300, 300);

      // Children 0–2 of the badge group are the diamonds and 3–5 are the coins. Because
      // bronzeCoinThemeIndexRequirement is 0, child 3 is shown on every row.
      if (childInt >= greenXpDiamondThemeIndexRequirement)
      {
        item.GetChild(7).GetChild(0).GetChild(0).gameObject.SetActive(true);
      }
      else
      {
        item.GetChild(7).GetChild(0).GetChild(0).gameObject.SetActive(false);
      }
      if (childInt >= purpleXpDiamondThemeIndexRequirement)
      {
        item.GetChild(7).GetChild(0).GetChild(1).gameObject.SetActive(true);
      }
      else
      {
        item.GetChild(7).GetChild(0).GetChild(1).gameObject.SetActive(false);
      }
      if (childInt >= whiteXpDiamondThemeIndexRequirement)
      {
        item.GetChild(7).GetChild(0).GetChild(2).gameObject.SetActive(true);
      }
      else
      {
        item.GetChild(7).GetChild(0).GetChild(2).gameObject.SetActive(false);
      }

      if(childInt >= bronzeCoinThemeIndexRequirement)
      {
        item.GetChild(7).GetChild(0).GetChild(3).gameObject.SetActive(true);
      }
      else
      {
        item.GetChild(7).GetChild(0).GetChild(3).gameObject.SetActive(false);
      }
      if(childInt >= silverCoinThemeIndexRequirement)
      {
        item.GetChild(7).GetChild(0).GetChild(4).gameObject.SetActive(true);
      }
      else
      {
        item.GetChild(7).GetChild(0).GetChild(4).gameObject.SetActive(false);
      }
      if(childInt >= goldCoinThemeIndexRequirement)
      {
        item.GetChild(7).GetChild(0).GetChild(5).gameObject.SetActive(true);
      }
      else
      {
        item.GetChild(7).GetChild(0).GetChild(5).gameObject.SetActive(false);
      }

      if (unlocked == true)
      {
        pic.color = unlockedColor;
        item.GetChild(2).gameObject.SetActive(true);
        item.GetChild(2).GetChild(2).GetComponent<Text>().text = Translator.instance.Loot();

        // languageNumber 1 uses themeNamesEnglish and 2 uses themeNames. Any other value leaves
        // the name text from before.
        if (Translator.languageNumber == 1)
        {
          item.GetChild(1).GetChild(2).GetComponent<Text>().text = themeNamesEnglish[childInt];
        }
        if (Translator.languageNumber == 2)
        {
          item.GetChild(1).GetChild(2).GetComponent<Text>().text = themeNames[childInt];
        }

        item.GetChild(5).gameObject.SetActive(false);
        item.GetChild(7).gameObject.SetActive(true);
      }
      else
      {
        pic.color = lockedColor;
        item.GetChild(2).gameObject.SetActive(false);

        item.GetChild(5).gameObject.SetActive(true);
        // The lock panel shows the score needed to unlock, and locked rows hide the badge group.
        item.GetChild(5).GetChild(4).GetComponent<Text>().text = themeLevelRequirements[childInt] + "";
        item.GetChild(5).GetChild(2).GetComponent<Text>().text = Translator.instance.ReachScoreOf();

        item.GetChild(1).GetChild(2).GetComponent<Text>().text = Translator.instance.Locked();
        item.GetChild(7).gameObject.SetActive(false);
      }

      // Only the row whose index equals selectedThemeInt shows the marker.
      if(childInt == selectedThemeInt)
      {
        item.GetChild(4).gameObject.SetActive(true);
      }
      else
      {
        item.GetChild(4).gameObject.SetActive(false);
      }
    }
  }

  /// <summary>
  /// Returns the sprite for one placed piece by pieceType ("Wall", "Pole", "Rope" or "Misc"), and
  /// null for any other type. The theme sprite is picked first, then replaced by a bonus sprite
  /// when the piece is in or near the bonus section and selectedBonusLevelInt is 1, 2 or 3.
  /// </summary>
  public Sprite requestThemeSprite(GameObject pieceHolder, string pieceType)
  {
    Sprite sprite = null;
    int themeInt = selectedThemeInt;
    if(GameManager.longRosesOn)
    {
      themeInt = 9;
    }

    float pieceHolderXPos = pieceHolder.transform.position.x;
    bool bonusEvent = false;
    bool obstacleWallStart = false;
    bool obstacleWallEnd = false;
    // Three overlapping ranges. bonusEvent covers [start, end], obstacleWallStart reaches 5 units
    // before the start, and obstacleWallEnd reaches 5 units past the end. With start 100 and end
    // 150, x = 97 sets only obstacleWallStart, x = 153 only obstacleWallEnd, and x = 120 all
    // three.
    if (pieceHolderXPos >= bonusSectionStartFloat && pieceHolderXPos <= bonusSectionEndFloat)
    {
      bonusEvent = true;
    }
    if (pieceHolderXPos + 5 >= bonusSectionStartFloat && pieceHolderXPos <= bonusSectionEndFloat)
    {
      obstacleWallStart = true;
    }
    if (pieceHolderXPos >= bonusSectionStartFloat && pieceHolderXPos <= bonusSectionEndFloat + 5)
    {
      obstacleWallEnd = true;
    }

    if (pieceType == "Wall")
    {
      // Walls switch only inside the section itself.
      sprite = themeWalls[themeInt];
      if (bonusEvent)
      {
        if (selectedBonusLevelInt == 1)
        {
          sprite = bronzeBonusWallSprite;
        }
        if (selectedBonusLevelInt == 2)
        {
          sprite = silverBonusWallSprite;
        }
        if (selectedBonusLevelInt == 3)
        {
          sprite = goldBonusWallSprite;
        }
      }
    }
    else
    if (pieceType == "Pole")
    {
      sprite = themePoles[themeInt];
      // Poles switch in the widened range at both ends, so poles just outside either end still use
      // the bonus grade.
      if (bonusEvent || obstacleWallStart || obstacleWallEnd)
      {
        if (selectedBonusLevelInt == 1)
        {
          sprite = bronzeBonusPole;
        }
        if (selectedBonusLevelInt == 2)
        {
          sprite = silverBonusPole;
        }
        if (selectedBonusLevelInt == 3)
        {
          sprite = goldBonusPole;
        }
      }
    }
    else
    if (pieceType == "Rope")
    {
      sprite = themeRopes[themeInt];
      // Ropes switch inside the section and in the 5 units before it, but not after it. With the
      // numbers above, a rope at 153 keeps its theme sprite.
      if (bonusEvent || obstacleWallStart)
      {
        if (selectedBonusLevelInt == 1)
        {
          sprite = bronzeBonusRope;
        }
        if (selectedBonusLevelInt == 2)
        {
          sprite = silverBonusRope;
        }
        if (selectedBonusLevelInt == 3)
        {
          sprite = goldBonusRope;
        }
      }
    }
    else
    if (pieceType == "Misc")
    {
      // Random.Range with int arguments excludes its upper bound, so every element can be picked,
      // but an empty list makes index 0 out of range. A themeInt outside 0..9 leaves sprite null.
      if (themeInt == 0)
      {
        sprite = theme1miscs[UnityEngine.Random.Range(0, theme1miscs.Count)];
      }
      else
      if (themeInt == 1)
      {
        sprite = theme2miscs[UnityEngine.Random.Range(0, theme2miscs.Count)];
      }
      else
      if (themeInt == 2)
      {
        sprite = theme3miscs[UnityEngine.Random.Range(0, theme3miscs.Count)];
      }
      else
      if (themeInt == 3)
      {
        sprite = theme4miscs[UnityEngine.Random.Range(0, theme4miscs.Count)];
      }
      else
      if (themeInt == 4)
      {
        sprite = theme5miscs[UnityEngine.Random.Range(0, theme5miscs.Count)];
      }
      else
      if (themeInt == 5)
      {
        sprite = theme6miscs[UnityEngine.Random.Range(0, theme6miscs.Count)];
      }
      else
      if (themeInt == 6)
      {
        sprite = theme7miscs[UnityEngine.Random.Range(0, theme7miscs.Count)];
      }
      else
      if (themeInt == 7)
      {
        sprite = theme8miscs[UnityEngine.Random.Range(0, theme8miscs.Count)];
      }
      else
      if (themeInt == 8)
      {
        sprite = theme9miscs[UnityEngine.Random.Range(0, theme9miscs.Count)];
      }
      else
      if (themeInt == 9)
      {
        // Theme 9 draws from roseMiscs while longRosesOn is set, which is also when themeInt was
        // forced to 9.
        if(!GameManager.longRosesOn)
        {
          sprite = theme10miscs[UnityEngine.Random.Range(0, theme10miscs.Count)];
        }
        else
        {
          sprite = roseMiscs[UnityEngine.Random.Range(0, roseMiscs.Count)];
        }
      }

      // Inside the section a bonus misc replaces the theme misc already drawn, so two random draws
      // take place.
      if (bonusEvent)
      {
        if (selectedBonusLevelInt == 1)
        {
          sprite = bronzeBonusMiscs[UnityEngine.Random.Range(0, bronzeBonusMiscs.Count)];
        }
        if (selectedBonusLevelInt == 2)
        {
          sprite = silverBonusMiscs[UnityEngine.Random.Range(0, silverBonusMiscs.Count)];
        }
        if (selectedBonusLevelInt == 3)
        {
          sprite = goldBonusMiscs[UnityEngine.Random.Range(0, goldBonusMiscs.Count)];
        }
      }
    }

    return sprite;

  }
}
