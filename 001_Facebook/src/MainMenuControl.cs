/*
 * Shows the main menu and hides the end-game menu at start, swaps the two when the end-game menu
 * is asked for, and reloads the current scene RestartDelay seconds after a restart is asked for.
 * The static inst gives other code a handle to the instance.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Opens the menu the game starts on, restarts the level and shows the end-game menu.
/// </summary>
public class MainMenuControl : MonoBehaviour
{
    public enum MenuStartState
    {
        menu
    }

    public static MainMenuControl inst;

    public GameObject   MainMenu;
    public GameObject   DemonStoneEndGameMenu;
    public float        RestartDelay = 0.5f;

    void Awake()
    {
        // Each Awake overwrites inst, so if several instances exist the last one to wake is the
        // one others reach.
        inst = this;
    }

    void Start()
    {
        if (DemonStoneEndGameMenu != null)
        {
            DemonStoneEndGameMenu.SetActive(false);
        }

        if (MainMenu != null)
        {
            MainMenu.SetActive(true);
        }
    }

    public void DelayRestartLevel(MenuStartState state)
    {
        StartCoroutine(RestartLevel());
    }

    /// <summary>
    /// Runs as a coroutine on this component, so the wait is in game time and the reload happens
    /// only if this object is still active when the delay ends.
    /// </summary>
    IEnumerator RestartLevel()
    {
        yield return new WaitForSeconds(RestartDelay);
        // Reloads the scene by its build index, which rebuilds the scene's objects, so Start runs
        // again and puts the menus back as they were.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void DisplayDemonStoneEndGameMenu()
    {
        if (MainMenu != null)
        {
            MainMenu.SetActive(false);
        }
        DemonStoneEndGameMenu.SetActive(true);
    }
}
