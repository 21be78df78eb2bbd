/*
 * Publishes the most recently awakened instance through a static field and returns the stone
 * prefab stored at the given ID's index.
 */
using UnityEngine;

public class DemonStoneAchievementsControl : AchievementGroupControl {

    static public DemonStoneAchievementsControl inst;

    public Transform[] stonePrefabs;

    void Awake()
    {
        inst = this;
    }

	// Use this for initialization
	void Start ()
    {
	
	}

    public Transform GetStonePrefab(int stoneID)
    {
        return stonePrefabs[stoneID];
    }

}
