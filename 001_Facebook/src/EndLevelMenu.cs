/*
 * Runs the end-of-level sequence when the life bar raises DemonDeath. It fades the screen and may
 * show a demon stone earned for the distance covered. It then swaps the game and HUD cameras for
 * the end-game camera while the crash animation plays, and finally opens the end-game menu. The
 * stone display runs as its own coroutine, so its popup delay overlaps the fade and the crash.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndLevelMenu : MonoBehaviour {

    public Camera           GameCamera;
    public Camera           HudCamera;
    public Camera           EndGameCamera;
    public Animation        DemonCrash;
    public Transform        demonStoneParent;

    public LifeBar          LB;
    public float            stonePopupDelay = 5f;

    void Start () {
        enabled = false;
        LB.DemonDeath += LevelEnded;
    }

    void LevelEnded()
    {
        StartCoroutine(LevelEndedCo());
    }

    IEnumerator LevelEndedCo()
    {
		ScreenTransition.inst.FadeIn(2.5f);
		// Only an ID above -1 leads to a stone being shown; the floored distance is the score that
		// is looked up.
		int demonStoneID = DemonStoneAchievementsControl.inst.GetAchievementForScore((int)DemonStoneAchievementType.distance, Mathf.FloorToInt(GameStatistics.currentDistance));
		if (demonStoneID > -1)
			StartCoroutine(DisplayDemonStone(demonStoneID));
        yield return new WaitForSeconds(3);
        DemonCrash.Play("DemonCrash");
        GameCamera.enabled = false;
        HudCamera.enabled = false;
        EndGameCamera.enabled = true;
        // Waits one frame after the camera switch before fading back in from black.
        yield return 0;
        ScreenTransition.inst.FadeOut(0.5f);
        // The menu opens only after the full length of the crash clip has passed.
        yield return new WaitForSeconds(DemonCrash.clip.length);
        MainMenuControl.inst.DisplayDemonStoneEndGameMenu();
    }

	IEnumerator DisplayDemonStone(int demonStoneID)
	{
		var demonStone = Instantiate(DemonStoneAchievementsControl.inst.GetStonePrefab(demonStoneID), demonStoneParent.position, Quaternion.identity);
		// The stone is parented and zeroed locally so it sits exactly at demonStoneParent at half
		// its prefab scale. After the delay, the parent's curve animation moves it up.
		demonStone.parent = demonStoneParent;
		demonStone.localPosition = Vector3.zero;
		demonStone.localScale *= 0.5f;

		yield return new WaitForSeconds(stonePopupDelay);

		CurveAnimationTransform catStone = demonStoneParent.gameObject.GetComponent<CurveAnimationTransform>();
		catStone.AnimateTransform(CurveDirection.up);

	}

	void Update () {
		
	}



}
