/*
 * Raises cart speed over time and broadcasts it through SpeedChanged. DifficultyLoop waits
 * SpeedIncreaseInterval, adds a tick, lengthens the next wait by 1.5 seconds and publishes the new
 * speed. A crash restarts the loop after a five-second hold that also waits out any pause, and
 * game over restores the original interval. The class also stores whether the multi-touch tutorial
 * is done and forwards dodge hints to the hint screens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameDifficulty : MonoBehaviour
{
    public static GameDifficulty inst;

    public delegate void SimpleFloatEvent(float f);
    public event SimpleFloatEvent SpeedChanged;
    public event System.Action TutorialTriggeredEvent;
    public DemonControl DC;
    float originalSpeedIncreaseInterval;
    bool hasDisplayedTutorial = false;
    public bool AccessableGameplayMode = false;
    bool MultiTouchTutoralDone = false;

    public int DifficultyTicks = 0;

    public int FullTutoralForFirst = 3;
    public int ReducedTutoralForFirst = 10;

    public float SpeedIncrease = 0.1f;
    public float SpeedIncreaseInterval = 15;
    public float SpeedPenility = 0.5f;
    public float MaxSpeed = 18f;

    void Awake()
    {
        inst = this;

        if (PlayerPrefs.HasKey("MultTouchTut"))
        {
            MultiTouchTutoralDone = true;
        }
        originalSpeedIncreaseInterval = SpeedIncreaseInterval;
    }

    void Start()
    {
        GameState.Instance.Event_GameOver += OnGameOverEvent;
        DC.Crashed += ReduceSpeed;
    }

    public void StartGame()
    {
        GameCamera.inst.enabled = true;
        StopAllCoroutines();
        StartCoroutine(DifficultyLoop());
    }

    public void DisplayTutorial()
    {
        if (!hasDisplayedTutorial)
        {
            hasDisplayedTutorial = true;
        }
    }

    public void DisplayInWorldTip(DodgeObject DO)
    {
        // The hint path starts from the demon's current grid position and is grouped into moves
        // for the screens. The obstacle also shows its own avoid grid.
        HintScreen.UpdateScreens(DO.GroupMoves(DO.ShortistPathFrom(DC.Vec2Position())));
        DO.DisplayDirection(DO.AvoidGrid);
    }

    public void MultiTouchTutoralFinished()
    {
        MultiTouchTutoralDone = true;
        PlayerPrefs.SetInt("MultTouchTut", 1);
    }

    public int ShowTutoral(bool MultiTouchMove)
    {
        return 1;
    }
    float GetSpeed()
    {
        // Speed is ticks times SpeedIncrease, capped at MaxSpeed. With the default step of 0.1, 5
        // ticks give 0.5, and the cap of 18 is reached only at 180 ticks.
        return Mathf.Min(MaxSpeed, DifficultyTicks * SpeedIncrease);
    }

    public void ReduceSpeed()
    {
        Debug.Log("Reducing Speed");
        // Stopping all coroutines halts the running DifficultyLoop, so no tick fires during the
        // five-second hold. Ticks earned so far are kept.
        StopAllCoroutines();
        StartCoroutine(overrideReduceSpeed());
    }
    IEnumerator overrideReduceSpeed()
    {
        yield return new WaitForSeconds(5f);
        while (true)
        {
            if (!PauseManager.Instance.isPaused)
            {
                SpeedChanged(GetSpeed());
                StartCoroutine(DifficultyLoop());
                yield break;
            }
            yield return null;
        }
    }

    public IEnumerator DifficultyLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(SpeedIncreaseInterval);
            Debug.Log("DifficultyIncrease");
            DifficultyTicks++;
            // Waits grow by 1.5 s per tick: 15, then 16.5, then 18 seconds with the default
            // interval.
            SpeedIncreaseInterval += 1.5f;
            SpeedChanged(GetSpeed());
        }
    }

    public void DisableGameDiff()
    {
        StopAllCoroutines();
    }

    public void EnableGameDiff()
    {
        StopAllCoroutines();
        StartCoroutine(DifficultyLoop());
    }

    void OnGameOverEvent()
    {
        SpeedIncreaseInterval = originalSpeedIncreaseInterval;
    }
}
