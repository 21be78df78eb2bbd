/*
 * Tutorial swipe arrow with a backing image, set up directly by HudManager rather than through
 * UIBase. UpdateHUD shows the arrow and turns it to the swipe direction. FadeUIIn and FadeUIOut
 * set alpha targets and restart a single Fade coroutine, which eases both images toward those
 * targets every frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutorialArrowUI : MonoBehaviour {
    #region Variable
    private RectTransform TutArrowTransform;
    private Image TutArrowImage;
    private Image TutBackImage;

    private bool fadingIn;
    private float counter;
    private float speed = 1.2f; // Flash Speed
    private float targetAlpha = 255;
    private float backTargAlpha = 255;
    #endregion

    #region Lifecycle
    public void Setup(GameObject tutArrowObj, GameObject tutArrowBackgroundObj) {
        TutArrowTransform = tutArrowObj.GetComponent<RectTransform>();
        TutArrowImage = tutArrowObj.GetComponent<Image>();
        TutArrowImage.color = new Color32(255, 255, 255, 0);


        // The background's color is not set here, so it keeps its authored color until the first
        // fade.
        TutBackImage = tutArrowBackgroundObj.GetComponent<Image>();
    }
    #endregion

    #region Methods
    public void UpdateHUD(Vector2 input) {
        // Fade in
        FadeUIIn();
        // Handle Sprite Rotation
        if(Mathf.Sign(input.x) == 1 && Mathf.Abs(input.x) > Mathf.Abs(input.y)) {
            TutArrowTransform.localRotation = Quaternion.Euler(0, 0, 90);
        }

        if(Mathf.Sign(input.x) == -1 && Mathf.Abs(input.x) > Mathf.Abs(input.y)) {
            TutArrowTransform.localRotation = Quaternion.Euler(0, 0, -90);
        }

        if(Mathf.Sign(input.y) == -1 && Mathf.Abs(input.y) > Mathf.Abs(input.x)) {
            TutArrowTransform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        if(Mathf.Sign(input.y) == 1 && Mathf.Abs(input.y) > Mathf.Abs(input.x)) {
            TutArrowTransform.localRotation = Quaternion.Euler(0, 0, 180);
        }
    }


    public void FadeUIOut() {
        fadingIn = false;
        speed = 15f;
        targetAlpha = 0;
        backTargAlpha = 0;
        StopAllCoroutines();
        StartCoroutine(Fade(fadingIn));
    }

    public void FadeUIIn() {
        fadingIn = true;
        speed = 8f;
        targetAlpha = 255;
        // Both images snap visible first; the arrow then stays opaque while the background eases
        // from alpha 150 toward almost transparent.
        backTargAlpha = 2;
        StopAllCoroutines();
        TutArrowImage.color = new Color32(255, 255, 255, 255);
        TutBackImage.color = new Color32(255, 255, 255, 150);
        StartCoroutine(Fade(fadingIn));
    }

    /// <summary>
    /// Loops until the next FadeUIIn or FadeUIOut stops it. With t = Time.deltaTime * speed, at
    /// speed 15 and 60 fps each frame closes a quarter of the gap.
    /// </summary>
    private IEnumerator Fade(bool fadeIn) {
        while(true) {
            TutArrowImage.color = Color32.Lerp(TutArrowImage.color, new Color32(255, 255, 255, (byte)targetAlpha), Time.deltaTime * speed);
            TutBackImage.color = Color32.Lerp(TutBackImage.color, new Color32(255, 255, 255, (byte)backTargAlpha), Time.deltaTime * speed);
            yield return null;
        }
    }
    #endregion
}
