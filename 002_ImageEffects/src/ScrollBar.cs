using UnityEngine;

/// <summary>
/// A scrollbar is useful when the user is trying to read large amounts of text but needs a visual indication where they are in the displayed scroller. This script makes use of the scroller component by
/// scaling a small gui element (like a line) along the scrollers length bassed on predefined scroll limits. This also requires that the GUI element the scroll bar is created from is in fact a child of the object with the scroller component
/// added.
/// </summary>
public class ScrollBar : MonoBehaviour
{
	public ScrollDirection scrollDirection;
	
	public Transform scrollBarTransform;
	public Vector2 scrollLimits;
	public Scroller scroller;
	
	public bool onlyShowWhenScrollerActive = false;
	private Renderer scrollBarRenderer;
	
    private bool isVisible = false;
    private MaterialColorTransitionGroup mctg;

	void Awake()
	{
		scrollBarRenderer = scrollBarTransform.GetComponent<Renderer>();
		
		// With this option the bar starts transparent and only fades in while the scroller is
		// active.
		if(onlyShowWhenScrollerActive)
		{
            mctg = GetComponent<MaterialColorTransitionGroup>();
            mctg.SnapToLowestAlphaColor();
		}
	}

	void Update()
	{
		if(scroller.GetState() != ScrollerState.disabled)
		{	
		    if(!scrollBarRenderer.enabled)
			{
			scrollBarRenderer.enabled = true;
			}
			
		    // Maps the scroller's fraction onto the bar's travel; 0.25 between 0 and 4 gives 1.
		    float desiredPosition = Mathf.Lerp(scrollLimits.x, scrollLimits.y, scroller.GetScrollerPercentage());
				
			if(scrollDirection == ScrollDirection.horizontal)
			{
				scrollBarTransform.localPosition = new Vector3(desiredPosition, scrollBarTransform.localPosition.y, scrollBarTransform.localPosition.z);
			}
						
			if(scrollDirection == ScrollDirection.vertical)
			{
				scrollBarTransform.localPosition = new Vector3(scrollBarTransform.localPosition.x, desiredPosition, scrollBarTransform.localPosition.z);
			}
			
		}else
		{
			
			if(scrollBarRenderer.enabled)
			{
			   scrollBarRenderer.enabled = false;
			}
					
		}
		
		// isVisible keeps the fade from restarting every frame; each fade begins only when the
		// active state changes.
		if(onlyShowWhenScrollerActive)
		{
			if(!isVisible)
			{
				if(scroller.IsScrollerActive())
				{
					mctg.TransitionToHighestAlphaColor();
					isVisible = true;
				}
			}else
			{
				if(!scroller.IsScrollerActive())
				{
					mctg.TransitionToLowestAlphaColor();
					isVisible = false;
				}
			}
		}
	}

    /// <summary>
    /// Needs the transition group, which Awake only fetches when onlyShowWhenScrollerActive is set.
    /// </summary>
    public void Show()
    {
        isVisible = true;
        mctg.SnapToHighestAlphaColor();
    }
}
