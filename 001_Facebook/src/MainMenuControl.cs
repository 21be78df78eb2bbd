using UnityEngine;
using System.Collections;

/// <summary>
/// Opens the menu the game starts on and restarts the level. The state asked for at a restart is
/// kept in a static, so the reloaded level opens in it.
/// </summary>
public class MainMenuControl : MonoBehaviour
{
    public enum MenuStartState
    {
        menu,
        game
    }

    public static MainMenuControl inst;

    // Survives the level reload; a fresh start opens on the menu.
    public static MenuStartState startState = MenuStartState.menu;

    public GameObject   MainMenu;
    public GameObject   DemonStoneEndGameMenu;
    public float        RestartDelay = 0.5f;

    void Awake()
    {
        inst = this;
    }

    void Start()
    {
        if (DemonStoneEndGameMenu != null)
        {
            DemonStoneEndGameMenu.SetActive(false);
        }

        if (startState == MenuStartState.menu)
        {
            if (MainMenu != null)
            {
                MainMenu.SetActive(true);
            }
        }
        else
        {
            // Straight back into a run, as the menu's play button would.
            if (MainMenu != null)
            {
                MainMenu.SetActive(false);
            }
            GameControl.inst.StartGame();
        }
    }

    public void DelayRestartLevel(MenuStartState state)
    {
        startState = state;
        StartCoroutine(RestartLevel());
    }

    IEnumerator RestartLevel()
    {
        yield return new WaitForSeconds(RestartDelay);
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
