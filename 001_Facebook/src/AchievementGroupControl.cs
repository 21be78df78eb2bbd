using UnityEngine;

/// <summary>
/// Base of the rune and demon stone achievements: groups of levels, each group an AchievementSet.
/// </summary>
public class AchievementGroupControl : MonoBehaviour
{
    public AchievementSet[] achievementSets;

    public int GetTotalAchievementGroups()
    {
        return achievementSets.Length;
    }

    /// <summary>
    /// Index of the highest level of the group that the score reaches; -1 for none.
    /// </summary>
    public int GetAchievementForScore(int type, int score)
    {
        return achievementSets[type].GetLevelForScore(score);
    }
}
