using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Distance label for the current run. With lerp the shown number counts up toward
/// GameStatistics.currentDistance; with instant it always shows it directly.
/// </summary>
public class ScoreUI : UIBase {
    #region Variables
    public ScoreIncrementType incrementType = ScoreIncrementType.lerp;
    public float lerpSpeed = 10f;

    private Text scoreField;
    private float shownScore;
    #endregion

    #region LifeCycles
    public override void Setup(GameObject gameObject) {
        scoreField = gameObject.GetComponent<Text>();
        shownScore = GameStatistics.currentDistance;
        ShowScore();
    }

    /// <summary>
    /// Called every frame by HudManager.Update.
    /// </summary>
    public override void Run() {
        if(incrementType == ScoreIncrementType.lerp) {
            shownScore = Mathf.Lerp(shownScore, GameStatistics.currentDistance, Time.deltaTime * lerpSpeed);
            // A new run resets the distance, so a shown score above it drops at once.
            if(shownScore > GameStatistics.currentDistance || GameStatistics.currentDistance - shownScore < 0.5f) {
                shownScore = GameStatistics.currentDistance;
            }
        } else {
            shownScore = GameStatistics.currentDistance;
        }
        ShowScore();
    }
    #endregion

    #region Methods
    private void ShowScore() {
        scoreField.text = Mathf.FloorToInt(shownScore).ToString();
    }
    #endregion
}
