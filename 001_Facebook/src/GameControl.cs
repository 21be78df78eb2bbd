/*
 * Starts the game once a StartBlock instance exists, polling every frame until one appears.
 * StartGame runs only the first time, while StartGameplay also starts the difficulty loop and is
 * not guarded by started.
 */
using UnityEngine;
using System.Collections;

public class GameControl : MonoBehaviour
{
    public static GameControl inst;
    bool started = false;

    void Awake()
    {
        inst = this;
    }

    public void StartGame()
    {
        if (!started)
        {
            StartCoroutine(StartBlockWait());
        }
    }

    public void StartGameplay()
    {
        GameDifficulty.inst.StartGame();
        StartCoroutine(StartBlockWait());
    }

    IEnumerator StartBlockWait()
    {
        started = true;
        while (StartBlock.inst == null)
        {
            yield return 0;
        }
        StartBlock.inst.StartGame();
    }
}
