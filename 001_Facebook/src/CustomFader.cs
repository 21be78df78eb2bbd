using System.Collections;
using UnityEngine;

/// <summary>
/// Full-screen colour on a CanvasGroup. FadeIn covers the screen, FadeOut uncovers it. The fade
/// runs on real time, so it still plays while the game is paused.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class CustomFader : MonoBehaviour {

    #region Variables
    public float fadeTime = 0.5f;

    private CanvasGroup fadeGroup;

    private static CustomFader m_Instance;
    #endregion

    #region Properites
    public static CustomFader Instance {
        get { return m_Instance; }
    }
    #endregion

    #region LifeCycles
    void Awake() {
        m_Instance = this;
        fadeGroup = GetComponent<CanvasGroup>();
        fadeGroup.alpha = 0;
    }
    #endregion

    #region Methods
    public void FadeIn() {
        StartFade(1);
    }

    public void FadeOut() {
        StartFade(0);
    }

    private void StartFade(float targetAlpha) {
        // A new fade replaces a running one and starts from the alpha reached so far.
        StopAllCoroutines();
        StartCoroutine(Fade(targetAlpha));
    }

    private IEnumerator Fade(float targetAlpha) {
        while(fadeGroup.alpha != targetAlpha) {
            // The target is 0 or 1, so the clamp stops the step exactly on it.
            float step = fadeTime > 0 ? Time.unscaledDeltaTime / fadeTime : 1;
            fadeGroup.alpha = Mathf.Clamp01(fadeGroup.alpha + (targetAlpha > fadeGroup.alpha ? step : -step));
            yield return null;
        }
    }
    #endregion
}
