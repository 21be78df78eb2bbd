/*
 * Changes pages by letting the current page play its exit animation, waiting for that animation's
 * length, then destroying the page and spawning the requested one with an entrance animation.
 * ExitCurrentPage stores the next page and animation and starts the wait. Update counts seconds
 * and calls NewPage when the wait is over. Each page needs a PageTransitionAnimax or a
 * PageTransitionAnimation, and the former wins when both exist.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( PageSelector ) )]
public class PageChangerAnimated : MonoBehaviour {

    [Header( "Page Types" )]
    public string startingPage;

    PageSelector pageSelector;
    RectTransform currentPageRT;
    GameObject currentPage;
    float duration;
    float timer;
    bool animating;
    string nextPageName;
    TransitionAnimation nextPageAnimation;

    [Header( "Settings" )]
    public bool disableChildrenOnAwake = true;
    public bool doStartingAnimation = true;



    void Awake() {
        //Fetch the page selector
        pageSelector = GetComponent<PageSelector>();

        if (disableChildrenOnAwake) {
            Transform[] frames = GetComponentsInChildren<Transform>();
            foreach ( Transform child in frames ) {
                if ( child == transform ) {
                    continue;
                }

                if ( child.parent == transform ) {
                    child.gameObject.SetActive(false);
                }
            }
        }

        //Check if starting page has been defined
        if (string.IsNullOrEmpty(startingPage)){
            Debug.LogError("Starting Page has not been defined", gameObject);
            return;
        }

        //Create new page
        NewPage( startingPage, doStartingAnimation ? TransitionAnimation.Start : TransitionAnimation.Middle );
    }

    public void ExitCurrentPage( string newPageName, TransitionAnimation animation ) {

        // Requests made during an exit are dropped, not queued.
        if ( animating ) { return;  }

        //Check that the new page exists before the current page exits
        if(!pageSelector.Contains(newPageName)) {
            Debug.LogError("Requested page \"" + newPageName + "\" does not exist.");
            return;
        }

        // animating is set before the component checks, so a page with neither component still
        // swaps. The wait then uses whatever duration already holds: 0 on first use, which swaps
        // on the next Update.
        animating = true;

        nextPageName = newPageName;
        nextPageAnimation = animation;

        // Needs a current page; it stays null if Awake found no startingPage.
        PageTransitionAnimax transitionAnimax = currentPage.GetComponent<PageTransitionAnimax>();
        PageTransitionAnimation transitionAnimation = currentPage.GetComponent<PageTransitionAnimation>();

        if(!transitionAnimax && !transitionAnimation) {
            Debug.LogWarning("Could not find an animation component on created page. Creating Page with no animation Please add 'PageTransitionAnimax' or 'PageTransitionAnimation'.");
            return;
        }

        if(transitionAnimax) {
            transitionAnimax.ExitAnimation();
            duration = transitionAnimax.exitAnimation.anim.duration;
        } else if( transitionAnimation ) {

            transitionAnimation.ExitAnimation();
            // ExitAnimation has just made the exit clip the Animation's clip, so this is the exit
            // clip's length.
            duration = transitionAnimation.anim.clip.length;
        }
    }

    private void NewPage( string page, TransitionAnimation animation = TransitionAnimation.Start ) {
        //Check that the new page exists
        if(!pageSelector.Contains(page)) {
            Debug.LogError("Requested page \"" + page + "\" does not exist.");
            return;
        }

        //Destroy old page and create the new one
        Destroy( currentPage );
        // Destroy is deferred to the end of the frame, so the old page still exists while the new
        // one is spawned.
        currentPage = UISpawner.CreateComponent( pageSelector.GetPagePrefab( page ), transform, Vector3.zero, UISpawner.PositioningType.Local );
        currentPageRT = currentPage.GetComponent<RectTransform>();
        currentPageRT.anchoredPosition = Vector3.zero;

        PageTransitionAnimax transitionAnimax = currentPage.GetComponent<PageTransitionAnimax>();
        PageTransitionAnimation transitionAnimation = currentPage.GetComponent<PageTransitionAnimation>();

        if(!transitionAnimax && !transitionAnimation){
            Debug.LogWarning("Could not find an animation component on created page \"" + currentPage.name + "\". Please add 'PageTransitionAnimax' or 'PageTransitionAnimation'.");
            return;
        }

        if(transitionAnimax) {
            transitionAnimax.Animate( animation );
        }else if( transitionAnimation ) {
            transitionAnimation.Animate(animation);
        }
    }

    void Update() {

        if ( !animating ) { return; }

        // Counts scaled seconds: a 0.8 s exit swaps on the first frame where the total reaches
        // 0.8.
        timer += Time.deltaTime;

        if( timer >= duration ) {
            // NewPage runs while animating is still true; the timer is reset for the next exit.
            NewPage( nextPageName, nextPageAnimation );
            animating = false;
            timer = 0;
        }
    }
}
