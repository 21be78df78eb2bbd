using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a completed achievement: icon, title, description and level, then hides itself after
/// displayTime seconds (0 keeps it up).
/// </summary>
public class AchievementPopup : MonoBehaviour
{
    public Image iconImage;
    public Text titleText;
    public Text descriptionText;
    public Text levelText;
    public float displayTime = 3f;

    public void SetAchievement(Sprite icon, string title, string description, int level, bool show)
    {
        iconImage.sprite = icon;
        titleText.text = title;
        descriptionText.text = description;
        levelText.text = level.ToString();

        if (show)
        {
            gameObject.SetActive(true);
            // A new popup restarts the timer, so an earlier one does not hide it early.
            StopAllCoroutines();
            if (displayTime > 0)
                StartCoroutine(HideAfter(displayTime));
        }
    }

    IEnumerator HideAfter(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        gameObject.SetActive(false);
    }
}
