/*
 * Lets a button switch pages on the nearest ancestor PageChanger, or load other scenes by build
 * index. Start looks up the changer when none is assigned, and SwapPage forwards the page name and
 * exit direction to it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PageSwapper : MonoBehaviour {

    [Header( "Page Changing Options" )]
    public string newPageName;
    public Directions ExitTo;

    [Header( "Optional Page Changer" )]
    [Tooltip("Target Page Changer can be left blank.\nDoing so results in finding the lowest parent Page Changer")]
    public PageChanger targetPageChanger;

    void Start() {
        if ( !targetPageChanger ) {
            Transform parent = transform.parent;
            int depth = 0;

            while ( parent != null ) {
                // The climb starts at the parent, skipping this object, and checks at most 99
                // ancestors before giving up.
                if ( ++depth >= 100 ) {
                    break;
                }

                targetPageChanger = parent.GetComponent<PageChanger>();

                if ( targetPageChanger != null ) { break; }
                parent = parent.parent;
            }

            if ( !targetPageChanger ) {
                Debug.LogWarning( "Cant find a Page Changer to associate with.", this );
            }
        }
    }

    public void SwapPage() {
        // Needs targetPageChanger, which stays null if Start found none.
        targetPageChanger.NewPage( ExitTo, newPageName );
    }

    public void LoadARScene() {
        SwapPage();
        // LoadAR is invoked by name after 1 second, so the slide plays before scene 1 loads.
        Invoke( "LoadAR", 1 );
    }

    void LoadAR() {
        Application.LoadLevel(1);
    }

    public void LoadVRScene() {
        Application.LoadLevel(2);
    }
}
