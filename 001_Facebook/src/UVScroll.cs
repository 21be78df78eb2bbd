/*
 * Scrolls a RawImage's texture by moving its uvRect by scrollDirection per second and wrapping the
 * offset each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UVScroll : MonoBehaviour {

    public bool autoScroll;

    public Vector2 scrollDirection;

    bool scroll = false;

    RawImage background;
    Rect rect;

    /// <summary>
    /// SetScroll only sets a flag, so calling it before background is fetched is fine; Update reads
    /// both later.
    /// </summary>
    void Awake() {
        if( autoScroll ) {
            SetScroll( true );
        }

        background = gameObject.GetComponent<RawImage>();
    }

    void Update() {

        if( !scroll ) {
            return;
        }

        rect = background.uvRect;

        rect.y += scrollDirection.y * Time.deltaTime;
        rect.x += scrollDirection.x * Time.deltaTime;

        // Net effect of the four checks: -0.2 becomes 0.8 and 1.2 becomes 0.2, while 0.5 goes to
        // 1.5 and back to 0.5.
        if( rect.y <= 1 ) {
            rect.y += 1;
        }
        if( rect.y >= 1 ) {
            rect.y -= 1;
        }
        if( rect.x <= 1 ) {
            rect.x += 1;
        }
        if( rect.x >= 1 ) {
            rect.x -= 1;
        }


        background.uvRect = rect;
    }

    public void SetScroll( bool state ) {
        scroll = state;
    }
}
