/*
 * Drives a page's transitions through two UIAnimatonControllerMultiple objects, one for entering
 * and one for exiting. Each state positions both controllers first, and every timer set is
 * followed by UpdateAnimations. After that, at most one controller plays.
 */
using UnityEngine;

public class PageTransitionAnimax : MonoBehaviour {

    [Header("Animations")]
    public UIAnimatonControllerMultiple entranceAnimation;
    public UIAnimatonControllerMultiple exitAnimation;
    
    public void Animate( TransitionAnimation spawnAnim ) {
        switch( spawnAnim ) {
        case TransitionAnimation.Start:
            GoToStart();
            break;
        case TransitionAnimation.Middle:
            GoToMiddle();
            break;
        case TransitionAnimation.End:
            GoToEnd();
            break;
        }
    }

    private void GoToStart() {
        // The exit controller is reset and stopped before the entrance plays.
        exitAnimation.SetTimerToStart();
        exitAnimation.UpdateAnimations();

        exitAnimation.Stop();

        entranceAnimation.SetTimerToStart();
        entranceAnimation.UpdateAnimations();

        entranceAnimation.Play();
    }

    private void GoToMiddle() {
        exitAnimation.SetTimerToStart();
        exitAnimation.UpdateAnimations();

        // Nothing plays here: the entrance is held at its end and the exit at its start.
        entranceAnimation.SetTimerToEnd();
        entranceAnimation.UpdateAnimations();
    }

    private void GoToEnd() {

        entranceAnimation.SetTimerToEnd();
        entranceAnimation.UpdateAnimations();

        exitAnimation.SetTimerToEnd();
        exitAnimation.UpdateAnimations();
        // Both controllers sit at their end, and the exit runs backwards from there.
        exitAnimation.PlayReverse();
    }

    public void ExitAnimation() {
        // The entrance is put at its end before the exit plays from its start.
        entranceAnimation.SetTimerToEnd();
        entranceAnimation.UpdateAnimations();

        exitAnimation.SetTimerToStart();
        exitAnimation.UpdateAnimations();

        exitAnimation.Play();
    }
}
