/*
 * Tracks per-run and lifetime statistics in static fields fed by demon and cart events. Awake
 * clears the per-run counters and subscribes to the avoid, crash, movement and game-over events.
 * It loads lifetime totals from PlayerPrefs only when all five keys exist, and otherwise resets
 * everything. Run distance and the avoid streak are checked against achievements as they change.
 * LevelEnded writes the totals back and records any new best.
 */
using UnityEngine;

public class GameStatistics : MonoBehaviour
{
    public DemonControl Demon;
    public PlayerCart DemonCart;

    public static float bestDistance;
    public static bool personalBest;
    public static float currentDistance;
    public static float totalDistance;
    public static int totalPlays;
    public static int Avoids;
    public static int Crashes;
    public static int AvoidsInRow;
    public static int CrashesInRow;
    public static int totalCrashed;
    public static int totalAvoid;

    void Awake()
    {
        currentDistance = 0;
        Avoids = 0;
        Crashes = 0;
        AvoidsInRow = 0;
        CrashesInRow = 0;
        personalBest = false;

        Demon.Avoided += Avoided;
        Demon.Crashed += Crashed;
        DemonCart.DemonMoved += CartTraveled;

        GameState.Instance.Event_GameOver += LevelEnded;

        // All five keys must be present. If any is missing, ResetStats zeroes every stored and
        // in-memory value instead of loading a partial set.
        if (PlayerPrefs.HasKey("bestDistance") && PlayerPrefs.HasKey("totalDistance") && PlayerPrefs.HasKey("totalPlays") && PlayerPrefs.HasKey("totalCrashes") && PlayerPrefs.HasKey("totalAvoids"))
        {
            bestDistance = PlayerPrefs.GetFloat("bestDistance", 0);
            totalDistance = PlayerPrefs.GetFloat("totalDistance", 0);
            totalPlays = PlayerPrefs.GetInt("totalPlays", 0);
            totalCrashed = PlayerPrefs.GetInt("totalCrashes", 0);
            totalAvoid = PlayerPrefs.GetInt("totalAvoids", 0);
        }
        else
        {
            ResetStats();
        }
    }

    public void LevelEnded()
    {
        totalPlays++;
        Debug.Log("LevelEnd DataSaved - " + currentDistance + ", " + bestDistance);
        personalBest = false;
        // The comparison is strictly greater, so matching the best exactly is not a personal best.
        // A new best is saved at once.
        if (currentDistance > bestDistance)
        {
            bestDistance = currentDistance;
            PlayerPrefs.SetFloat("bestDistance", currentDistance);
            personalBest = true;
        }
        Debug.Log("GameStatistics::LevelEnded() - PB: " + personalBest);
        PlayerPrefs.SetFloat("currentScore", currentDistance);
        // Run distance is cleared after being saved as currentScore, so a later LevelEnded with no
        // new movement records zero.
        currentDistance = 0;

        PlayerPrefs.SetFloat("totalDistance", totalDistance);
        PlayerPrefs.SetInt("totalPlays", totalPlays);
        PlayerPrefs.SetInt("totalCrashes", totalCrashed);
        PlayerPrefs.SetInt("totalAvoids", totalAvoid);
    }

    public void Crashed()
    {
        Crashes++;
        CrashesInRow++;
        AvoidsInRow = 0;
        totalCrashed++;
    }

    public void Avoided()
    {
        Avoids++;
        AvoidsInRow++;
        // Achievement type 1 is checked against the current avoid streak and type 0 against run
        // distance. A crash zeroes the streak.
        AchievementsControl.inst.EvaluateScoreAgainstAchievementType(1, Mathf.FloorToInt(AvoidsInRow));
        CrashesInRow = 0;

        totalAvoid++;
    }

    public void CartTraveled(float dist)
    {
        currentDistance += dist;
        totalDistance += dist;
        AchievementsControl.inst.EvaluateScoreAgainstAchievementType(0, Mathf.FloorToInt(currentDistance));
    }

    public void ResetStats()
    {
        PlayerPrefs.SetFloat("bestDistance", 0);
        PlayerPrefs.SetFloat("totalDistance", 0);
        PlayerPrefs.SetInt("totalPlays", 0);
        PlayerPrefs.SetInt("totalCrashes", 0);
        PlayerPrefs.SetInt("totalAvoids", 0);

        bestDistance = 0;
        currentDistance = 0;
        totalDistance = 0;
        totalPlays = 0;
        Avoids = 0;
        Crashes = 0;
        AvoidsInRow = 0;
        CrashesInRow = 0;
        totalCrashed = 0;
        totalAvoid = 0;
    }
}
