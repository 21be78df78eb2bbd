using UnityEngine;

/// <summary>
/// Fade Scroller Elements using a defined set of criteria. An elements alpha using MaterialColorTransitionGroup component must be between 0 and 1 for this to function correctly.
/// </summary>
public class FadeScrollerElements : MonoBehaviour
{
	public Scroller scroller;
	
	public GameObject[] elements;
	/// <summary>
	/// x is the lower and y the upper local position; elements between them are fully opaque.
	/// </summary>
	public Vector2 fadeBoundaries;
	public float totalFadeDistance = 1;		
	
	private Transform[] transforms;    
    private MaterialColorTransitionGroup[] mctGroups;

	void Start()
	{
		transforms = new Transform[elements.Length];
		
        mctGroups = new MaterialColorTransitionGroup[elements.Length];

		for(int i = 0; i < elements.Length; i ++)
		{
			transforms[i] = elements[i].transform;
			mctGroups[i] = elements[i].GetComponent<MaterialColorTransitionGroup>();
		}
	}

	void Update()
	{
		// Fading only runs while the scroller component is enabled.
		if(scroller.enabled)
		{
		
			for(int i = 0; i < elements.Length; i ++)
			{
				
				float position = 0;
				
				if(scroller.scrollDirection == ScrollDirection.horizontal)
				{
					// The local position plus the anchor's offset, so the boundaries are in the
					// scroller's space and follow the scrolling.
					position = elements[i].transform.localPosition.x + scroller.anchor.localPosition.x;
				}else
				{
					position = elements[i].transform.localPosition.y + scroller.anchor.localPosition.y;
				}
			
				float distanceOut = 0;
				
				if(position < fadeBoundaries.x)
				{	
					distanceOut = Mathf.Abs(position - fadeBoundaries.x);					
				}else if(position > fadeBoundaries.y)
				{
					distanceOut = Mathf.Abs(position - fadeBoundaries.y);					
				}else
				{
                    // Elements inside the boundaries get full alpha every frame.
                    mctGroups[i].SetInbetweenColor(1, 0, 1);	
				}
				
				if(distanceOut != 0)
				{
					// Fade grows with distance past a boundary; 0.5 units out with
					// totalFadeDistance 1 gives 0.5.
					float percentageFade = (distanceOut / totalFadeDistance);
                    mctGroups[i].SetInbetweenColor(0, 1, percentageFade);				
				}
				
			}

		}
	}
}
