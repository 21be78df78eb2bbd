using UnityEngine;

public class AspectRatioTextWidth : MonoBehaviour 
{
	private SpriteText spriteText;					//the sprite text on this object
	/// <summary>
	/// For example, a 16:9 screen is about 1.78, giving a factor of about 2.11 and more than
	/// doubling the width.
	/// </summary>
	public float defaultAspectRatio = 0.6667f; 	//the default aspect ratio
	
	void Awake()
	{
		//the sprite text is the SpriteText component attached to this object
		spriteText = GetComponent<SpriteText>();
		
		//the aspect ratio is the width/height of the screen
		float aspectRatio = (float)Screen.width/(float)Screen.height;
		
		//we offset the aspect ratio by 1 to be nice
		float aspectRatioOffset = aspectRatio-defaultAspectRatio+1f;
		
		//we multiply the maxwidth of the sprite text by the aspect ratio offset
		spriteText.maxWidth = spriteText.maxWidth*aspectRatioOffset;
	}
}
