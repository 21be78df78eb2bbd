/*
 * Plays a page's entrance and exit clips on its legacy Animation component, and places the page at
 * the start, middle or end of its transition.
 */
using UnityEngine;

[RequireComponent( typeof( Animation ) )]
public class PageTransitionAnimation : MonoBehaviour {

    [Header("Animations")]
    public AnimationClip entranceAnimation;
    public AnimationClip exitAnimation;
    [HideInInspector]
    public Animation anim;
    System.Action exitedCallback;

    void Awake() {
        anim = GetComponent<Animation>();
    }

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
        anim.clip = entranceAnimation;
        anim.Play();
    }

    private void GoToMiddle() {
        anim.clip = exitAnimation;
        // Looking up a state by clip name needs the clip registered on the Animation component.
        // The middle state sets times but calls no Play.
        anim[exitAnimation.name].time = 0;

        anim.clip = entranceAnimation;
        anim[entranceAnimation.name].time = entranceAnimation.length;
    }

    private void GoToEnd() {

        anim.clip = exitAnimation;
        // Speed -1 from the clip's end plays the exit clip backwards.
        anim[exitAnimation.name].speed = -1;
        anim[exitAnimation.name].time = exitAnimation.length;
        anim.Play();
    }

    public void ExitAnimation() {
        anim.clip = exitAnimation;
        // Speed is reset to 1 because GoToEnd may have left it at -1.
        anim[exitAnimation.name].speed = 1;
        anim[exitAnimation.name].time = 0f;
        anim.Play();
    }
}
