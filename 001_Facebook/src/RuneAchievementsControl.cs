/*
 * Picks a random achievement set that is not fully achieved and reports its index and achieved
 * count to event subscribers. It also maps rune types to display titles. The static inst field
 * holds the most recently awakened instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class RuneAchievementsControl : AchievementGroupControl {

    static public RuneAchievementsControl inst;

    public event Action<int,int> FoundRandomAchievement;

    void Awake()
    {
        inst = this;
    }


    public void FindRandomUnachieved()
    {
        List<int> unachievedSets = new List<int>();
        for (int i = 0; i < GetTotalAchievementGroups(); i++)
        {
            if(!achievementSets[i].HasAchievedAll()) {
                unachievedSets.Add(i);
            } 
        }

        // When every set is complete, the event is not raised.
        if (unachievedSets.Count > 0)
        {
            // The integer overload excludes the maximum, so the index always falls within the
            // list.
            int randomIndex = UnityEngine.Random.Range(0, unachievedSets.Count);
            int totalAchieved = achievementSets[unachievedSets[randomIndex]].GetTotalAchieved();
            if (FoundRandomAchievement != null)
            {
                // Sends the set's position in achievementSets, not its position in the shortlist.
                FoundRandomAchievement(unachievedSets[randomIndex], totalAchieved);
            }
        }

    }

    public string GetGroupTitle(RuneAchievementType rat)
    {
        switch (rat)
        {
            case RuneAchievementType.protection: return "Protection";
            case RuneAchievementType.endurance: return "Endurance";
            case RuneAchievementType.redemption: return "Redemption";
            case RuneAchievementType.agility: return "Agility";
            case RuneAchievementType.journeyman: return "Journeyman";
            // Types without a case get an empty title.
            default : return string.Empty;
        }
    }

}
