/*
 * Lets a button ask the nearest ancestor PageChangerAnimated to exit the current page and open
 * another page with the chosen entrance animation. Start finds the changer when none is assigned.
 */
using UnityEngine;

public class PageSwapperAnimated : MonoBehaviour {

    [Header( "Page Changing Options" )]
    [Tooltip("The page to load. Must be present in the corresponding PageSelector on PageChanger")]
    public string newPageName;
    [Tooltip("The animation to play on the new page.\nStart = Opening transition\nMiddle = No Transition\nEnd = Reverse of exit animation (Good for back buttons)")]
    public TransitionAnimation animateNewPageAt;

    [Header( "Optional Page Changer" )]
    [Tooltip("Target Page Changer can be left blank.\nDoing so results in finding the lowest parent Page Changer")]
    public PageChangerAnimated targetPageChanger;

    void Start() {
        if ( !targetPageChanger ) {
            Transform parent = transform.parent;
            int depth = 0;

            while ( parent != null ) {
                // depth reaches 100 on the hundredth ancestor, which is never checked, so at most
                // 99 ancestors are searched.
                if ( ++depth >= 100 ) {
                    break;
                }

                targetPageChanger = parent.GetComponent<PageChangerAnimated>();

                if ( targetPageChanger != null ) { break; }
                parent = parent.parent;
            }

            if ( !targetPageChanger ) {
                Debug.LogWarning( "Cant find a Page Changer Animated to associate with.", this );
            }
        }
    }

    public void SwapPage() {
        // Ignored while the changer is still playing an exit. Needs targetPageChanger, which stays
        // null if Start found none.
        targetPageChanger.ExitCurrentPage( newPageName, animateNewPageAt );
    }
}
