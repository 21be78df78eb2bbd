/*
 * Swaps full-size pages inside this RectTransform by sliding the old page out and the new one in
 * along a chosen direction. Awake hides the direct children and shows the starting page with no
 * slide. Each later NewPage(direction, page) fetches the page object from the sibling PageSelector
 * and places it one container width or height off to the side. A coroutine then arms Update after
 * the frame ends, and Update eases both pages by the curve until the timer reaches 1. At that
 * point the old page is hidden, the new one becomes current and OnChangeComplete fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( PageSelector ) )]
public class PageChanger : MonoBehaviour {

    [Header( "Canvas" )]
    public GraphicRaycaster CanvasRaycaster;
    public bool DisableRaycastOnChange;

    [Header( "Page Types" )]
    public string startingPage;

    PageSelector pageSelector;

    [Header( "Animation Data" )]
    public AnimationCurve curve = new AnimationCurve( new Keyframe( 0, 0, 0, 0 ), new Keyframe( 1, 1, 0, 0 ) );
    public float duration = 1;
    [Header( "Settings" )]
    public int pixeloffset;

    RectTransform currentPageRT;
    GameObject currentPage;
    /// <summary>
    /// Non-null while a slide is pending or running, and cleared when it ends; NewPage(direction,
    /// page) refuses requests while it is set.
    /// </summary>
    GameObject nextPage;
    RectTransform nextPageRT;
    float timer;
    /// <summary>
    /// Timer units per second, fixed once by Init from duration.
    /// </summary>
    float increment;
    bool animating = false;
    float width, height;
    Vector3 currentPageTO;
    Vector3 newPageFROM;

    bool initialized = false;
    public bool disableChildrenOnAwake = true;

    public delegate void ChangeCallback( GameObject page );
    /// <summary>
    /// OnChange gets the page as soon as it is placed, before any slide; OnChangeComplete fires
    /// only when an animated slide ends, not for the starting page or Directions.None.
    /// </summary>
    public event ChangeCallback OnChange;
    public event ChangeCallback OnChangeComplete;

    public virtual void Awake() {
        //Fetch the page selector
        pageSelector = GetComponent<PageSelector>();

        // Only direct children are hidden: GetComponentsInChildren also returns this transform and
        // deeper descendants, which the two checks skip. CreateComponent sets a page active again
        // when it is shown.
        if(disableChildrenOnAwake) {
            Transform[] frames = GetComponentsInChildren< Transform >();
            foreach( Transform child in frames ) {
                if( child == transform ) {
                    continue;
                }

                if( child.parent == transform ) {
                    child.gameObject.SetActive( false );
                }
            }
        }

        //Check if starting page has been defined
        if(string.IsNullOrEmpty(startingPage)){
            Debug.LogWarning("Starting Page has not been defined.", gameObject);
            return;
        }

        //Create first page
        NewPage(startingPage);
    }

    private void Init() {
        if( currentPage ) {
            currentPageRT = currentPage.GetComponent<RectTransform>();
        }
        // With duration 0.5 the increment is 2 per second, so a slide takes half a second. Init
        // runs once, so later changes to duration have no effect, and a duration of 0 gives
        // infinity, which ends the slide on its first frame.
        increment = 1 / duration;
        initialized = true;
    }

    /// <summary>
    /// Shows a page at once with no slide; only Awake calls it, for the starting page.
    /// </summary>
    private void NewPage(string page){

        if ( !initialized ) {
            Init();
        }

        //Check that the new page exists
        if(!pageSelector.Contains(page)) {
            Debug.LogError("Requested page \"" + page + "\" does not exist.");
            return;
        }

        //Set height and width before setting position from direction.
        GetWidthAndHeight();

        // The previous page is hidden rather than destroyed, because CreateComponent hands back
        // the same object the selector holds.
        if (currentPage != null) {
            currentPage.SetActive(false);
        }

        //Move to destination
        SetPositionsFromDirection(Directions.Up);
        currentPage = CreateComponent( pageSelector.GetPagePrefab( page ),transform, Vector3.zero );
        if ( OnChange != null ) {
            OnChange( currentPage );
        }
        // The page is anchored at the container's origin, the rest position Update lerps away from
        // on the next slide.
        currentPageRT = currentPage.GetComponent<RectTransform>();
        currentPageRT.anchoredPosition = Vector3.zero;
    }
    

    public void NewPage(Directions direction, string page) {

        if ( !initialized ) {
            Init();
        }

        // Requests during a slide, or while one waits for the end of the frame to start, are ignored.
        if ( animating || nextPage ) { return; }

        //Check that the new page exists
        if(!pageSelector.Contains(page)) {
            Debug.LogError("Requested page \"" + page + "\" does not exist.");
            return;
        }

        //Set height and width before setting position from direction.
        GetWidthAndHeight();

        //Move to destination
        SetPositionsFromDirection(direction);

        // The new page starts at newPageFROM. If it is the page already shown, current and next
        // are one object, and the lerp written last in Update wins.
        nextPage = CreateComponent( pageSelector.GetPagePrefab( page ), transform, newPageFROM );
        nextPageRT = nextPage.GetComponent<RectTransform>();
        if ( OnChange != null ) {
            OnChange( nextPage );
        }

        // Directions.None swaps at once, with no coroutine and no OnChangeComplete.
        if( direction != Directions.None ) {
            StartCoroutine(StartAnimation());
        } else {
            // The same-object check keeps a re-requested page visible instead of hiding what was
            // just placed.
            if( currentPage && currentPage != nextPage ) {
                currentPage.SetActive( false );
            }
            currentPage = nextPage;
            currentPageRT = nextPageRT;
            nextPage = null;
        }
    }

    private void GetWidthAndHeight() {
        // Read on every request so the slide distance follows the container's current size.
        width = GetComponent<RectTransform>().rect.width;
        height = GetComponent<RectTransform>().rect.height;
    }

    /// <summary>
    /// The outgoing end point and the incoming start point are always opposite: Up with height 1920
    /// sends the old page to y 1920 and brings the new one from y -1920.
    /// </summary>
    private void SetPositionsFromDirection(Directions direction) {
        switch (direction) {
            case Directions.Up:
                currentPageTO = new Vector3(0, height);
                newPageFROM = new Vector3(0, -height);
                break;
            case Directions.Down:
                currentPageTO = new Vector3(0, -height);
                newPageFROM = new Vector3(0, height);
                break;
            case Directions.Left:
                currentPageTO = new Vector3(-(width + pixeloffset * 2), 0);
                newPageFROM = new Vector3(width + pixeloffset * 2, 0);
                break;
            case Directions.Right:
                currentPageTO = new Vector3(width + pixeloffset * 2, 0);
                newPageFROM = new Vector3(-(width + pixeloffset * 2), 0);
                break;
            case Directions.None:
                currentPageTO = Vector3.zero;
                newPageFROM = Vector3.zero;
                break;
        }
    }

    private IEnumerator StartAnimation()
    {
        // animating is set only after this wait; until then nextPage turns a second NewPage away.
        yield return new WaitForEndOfFrame();
        timer = 0;
        animating = true;
        // With the raycaster off, clicks on either page are ignored during the slide.
        // CanvasRaycaster must be assigned whenever this flag is set.
        if ( DisableRaycastOnChange ) {
            CanvasRaycaster.enabled = false;
        }
    }

    private void Update()
    {
        if (!animating)
            return;

        // With duration 1 at 60 frames per second, each frame adds about 0.0167, so the slide
        // takes about 60 frames; the clamp makes the last frame land exactly on 1.
        timer = Mathf.Clamp01(timer + increment * Time.deltaTime);

        // The outgoing page is taken to rest at zero; the check covers the first slide when no
        // page was shown.
        if ( currentPage ) {
            currentPageRT.anchoredPosition = Vector3.Lerp( Vector3.zero, currentPageTO, curve.Evaluate( timer ) );
        }
        nextPageRT.anchoredPosition = Vector3.Lerp(newPageFROM, Vector3.zero, curve.Evaluate(timer));

        if (timer >= 1) {
            animating = false;
            if( currentPage && currentPage != nextPage ) {
                currentPage.SetActive( false );
            }
            currentPage = nextPage;
            currentPageRT = nextPageRT;
            nextPage = null;
            if ( DisableRaycastOnChange ) {
                CanvasRaycaster.enabled = true;
            }
            if ( OnChangeComplete != null ) {
                OnChangeComplete( currentPage );
            }
        }
    }

    /// <summary>
    /// Handles UI spawning with specfic parent and position
    /// </summary>
    /// <param name="prefab">Prefab to spawn</param>
    /// <param name="parent">Parent of spawned prefab (Doesn't require a RectTransform currently)</param>
    /// <param name="position">New prefabs position</param>
    public GameObject CreateComponent( GameObject prefab, Transform parent, Vector3 position ) {

        //Reset properties
        prefab.SetActive( true );
        // With worldPositionStays false, the local position set below is relative to the parent.
        // The object passed in is changed and returned; no copy is made here.
        prefab.transform.SetParent( parent, false );
        prefab.transform.localScale = Vector3.one;
        prefab.transform.localPosition = position;


        return prefab;
    }
}
