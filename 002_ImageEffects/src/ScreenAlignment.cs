using System;
using UnityEngine;

//class exists for aligning the position of the object and the screenpercentage of the object with respect to the camera / screenspace

[System.Serializable]
public class ScreenAlignment
{
	public HorizontalAlignment horizontalAlignment;
	public VerticalAlignment verticalAlignment;
	
	//define horizontal and vertical alignment at start
	public ScreenAlignment(HorizontalAlignment initialHorizontalAlignment, VerticalAlignment initialVerticalAlignment)
	{
		// Both are set so a newly made alignment is never half configured.
		horizontalAlignment = initialHorizontalAlignment;
		verticalAlignment = initialVerticalAlignment;
	}
}
