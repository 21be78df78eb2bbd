using System;
using UnityEngine;

/// <summary>
/// The player's achievements, one set per AchievementType (indexed by its int value). Completed
/// levels are saved in PlayerPrefs.
/// </summary>
public class AchievementsControl : MonoBehaviour
{
    static public AchievementsControl inst;

    public AchievementSet[] achievementSets;

    // Raised with (type, level) for each level EvaluateScoreAgainstAchievementType completes.
    public event Action<int, int> CompletedAchievement;

    void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// Completes every level of the type not yet achieved whose target the score reaches, raising
    /// CompletedAchievement once for each.
    /// </summary>
    public void EvaluateScoreAgainstAchievementType(int type, int score)
    {
        AchievementSet set = achievementSets[type];
        for (int level = 0; level < set.levels.Length; level++)
        {
            if (!set.HasAchieved(level) && score >= set.levels[level].target)
            {
                SetAchievementComplete(type, level);
                if (CompletedAchievement != null)
                    CompletedAchievement(type, level);
            }
        }
    }

    public bool HasAchieved(int type, int level)
    {
        return achievementSets[type].HasAchieved(level);
    }

    public void SetAchievementComplete(int type, int level)
    {
        achievementSets[type].SetAchieved(level);
    }

    public Sprite GetIconSprite(int type)
    {
        return achievementSets[type].icon;
    }

    public string GetTitle(int type, int level)
    {
        return achievementSets[type].levels[level].title;
    }

    public string GetDescription(int type, int level)
    {
        return achievementSets[type].levels[level].description;
    }
}
