/*
 * Hint arrow HUD widget driven by HudManager. Setup binds the passed object's RectTransform and
 * Image and starts hidden. Run eases the image alpha toward a target every frame, and UpdateHUD
 * schedules a delayed show. A shown arrow stays up for two seconds of Run calls and then fades out
 * again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ArrowUI : UIBase{
    #region Variable
    private RectTransform ArrowTransform;
    private Image ArrowImage;

    private bool fadingIn;
    private float counter;
    private float speed = 1.2f; // Flash Speed
    private float targetAlpha = 255;
    #endregion

    #region LifeCycles
    public override void Setup(GameObject gameObject) {
        ArrowTransform = gameObject.GetComponent<RectTransform>();
        ArrowImage = gameObject.GetComponent<Image>();

        ArrowImage.color = Color.clear;

        FadeUIOut();
    }

    /// <summary>
    /// The lerp uses t = Time.deltaTime * speed and moves that share of the remaining gap each
    /// frame; at speed 8 and 60 fps that is about 13%.
    /// </summary>
    public override void Run() {
        // Handle Screen Flash
        ArrowImage.color = Color32.Lerp(ArrowImage.color, new Color32(255, 255, 255, (byte)targetAlpha), Time.deltaTime * speed);

        if(fadingIn) {
            if(counter > 2.0f) { FadeUIOut(); }
            counter += Time.deltaTime;
        }
    }
    #endregion

    #region UpdatingHUD
    /// <summary>
    /// StopAllCoroutines cancels any pending delayed show, so only the latest input appears, 1.5 s
    /// after the last call.
    /// </summary>
    public override void UpdateHUD(Vector2 input) {
        // Handle Sprite Rotation
        StopAllCoroutines();
        StartCoroutine(FadeInButWait(input)); 
    }

    public override void ForceUpdate() {
        FadeUIIn();
    }
    #endregion

    #region Methods
    void FadeUIOut() {
        fadingIn = false;
        counter = 0;
        targetAlpha = 0;
        speed = 5f;
    }

    private IEnumerator FadeInButWait(Vector2 input) {
        yield return new WaitForSeconds(1.5f);

        // The dominant axis picks the rotation: for example, (3, -1) gives 90 degrees. Equal
        // magnitudes match no branch and keep the previous rotation.
        if(Mathf.Sign(input.x) == 1 && Mathf.Abs(input.x) > Mathf.Abs(input.y)) {
            ArrowTransform.rotation = Quaternion.Euler(0, 0, 90);
        }

        if(Mathf.Sign(input.x) == -1 && Mathf.Abs(input.x) > Mathf.Abs(input.y)) {
            ArrowTransform.rotation = Quaternion.Euler(0, 0, -90);
        }

        if(Mathf.Sign(input.y) == -1 && Mathf.Abs(input.y) > Mathf.Abs(input.x)) {
            ArrowTransform.rotation = Quaternion.Euler(0, 0, 0);
        }

        if(Mathf.Sign(input.y) == 1 && Mathf.Abs(input.y) > Mathf.Abs(input.x)) {
            ArrowTransform.rotation = Quaternion.Euler(0, 0, 180);
        }

        FadeUIIn();
    }

    private void FadeUIIn() {
        fadingIn = true;
        targetAlpha = 255;
        speed = 8f;
        counter = 0;
    }
    #endregion
}
