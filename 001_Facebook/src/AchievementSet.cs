using UnityEngine;

/// <summary>
/// One family of achievements (e.g. distance): a title, an icon and its levels. A level is
/// achieved when its saved PlayerPrefs flag is 1; the key is built from the set's title, so
/// titles must be unique.
/// </summary>
[System.Serializable]
public class AchievementSet
{
    public string title;
    public Sprite icon;
    public Level[] levels;

    [System.Serializable]
    public class Level
    {
        public string title;
        public string description;
        // The score this level needs: reached when the score is equal or higher.
        public int target;
    }

    public bool HasAchieved(int level)
    {
        return PlayerPrefs.GetInt(GetKey(level), 0) == 1;
    }

    public void SetAchieved(int level)
    {
        PlayerPrefs.SetInt(GetKey(level), 1);
    }

    public bool HasAchievedAll()
    {
        return GetTotalAchieved() == levels.Length;
    }

    public int GetTotalAchieved()
    {
        int total = 0;
        for (int i = 0; i < levels.Length; i++)
        {
            if (HasAchieved(i))
                total++;
        }
        return total;
    }

    /// <summary>
    /// Index of the highest level whose target the score reaches; -1 when none is reached.
    /// </summary>
    public int GetLevelForScore(int score)
    {
        int reached = -1;
        for (int i = 0; i < levels.Length; i++)
        {
            if (score >= levels[i].target)
                reached = i;
        }
        return reached;
    }

    string GetKey(int level)
    {
        return "achievement_" + title + "_" + level;
    }
}
