using UnityEngine;


//this class is for placing an object in screen space via the camera and custom alignment / anchoring configuration

// Force Unity to always run code in editor; no matter if in playmode or not
[ExecuteInEditMode]
public class ScreenPlacement : MonoBehaviour 
{
	
	public bool disableOnStart;
	
	public Camera cam;					//The camera that will be calculating where to place the object
	
	public Renderer thisRenderer;		//the renderer that will be used to calculate additional screenspace position by the anchor point
	public Renderer alignmentRenderer;	//the renderer that the object will be aligned with via the alignment position
	
	public ScreenAlignment screenAlignment;		//where the object's alignment position will be on the screen
 	
 	
	public Vector2 screenPercentage = new Vector2();		//how much percentage of the screen the object will be away from the alignment position (if the object has an alignmentRenderer) or the center of the screen (if the object has a camera defined)
 	public Vector2 anchorPointMeshPercentage = new Vector2();		//where on the mesh there will be an anchor point for the object. For example, if the z axis for the object is in the center of the object's mesh, then there may need to be an additional position added to the z axis so that it is in the corner of the screen

	private Vector2 currentLocalAnchorPoint;		//the current local anchor point
	
	//awake is called before Start()
	void Awake()
	{
		//if there is no screen alignment defined yet, initialize it
		if(screenAlignment == null)
		{
			// Both set to none, so neither switch moves the object until alignment is configured.
			screenAlignment = new ScreenAlignment(HorizontalAlignment.none,VerticalAlignment.none);
		}
		
		//if thisRenderer is null, then define it
		if(thisRenderer == null)
		{
			thisRenderer = GetComponent<Renderer>();
		}
		
		//calculate placements
		if(!disableOnStart)
		{
			PlaceOnScreen();
		}
	}
	
		
	//start is called after awake()
	void Start () 
	{
	}
	
	
	//function for calculating the position of the object
	public void PlaceOnScreen()
	{
		//if this class has no alignment renderer
		if(alignmentRenderer == null)
		{
			//if the camera exists and the camera is an orthographic camera. this requires an orthographic camera now
			if(cam != null && cam.orthographic)
			{
				//gets the total vertical height of the screen space
				float totalCamHeight = cam.orthographicSize*2.0f;
				
				//gets the total horizontal width of the screen space, based on the total height * the screen resolution aspect ratio
				Vector2 scrResolution = GetScreenResolution();
				// Full world width, for example height 10 at 1920x1080 gives about 17.8.
				float totalCamWidth = totalCamHeight*(scrResolution.x/scrResolution.y);
							
				//gets the camera position
				Vector2 camPosition = new Vector2(cam.transform.position.x,cam.transform.position.y);
				
				//we do the horizontal alignment
				switch(screenAlignment.horizontalAlignment)
				{
				// Percentages are fractions of the full width measured inward from the chosen
				// edge; 0.1 at width 17.8 puts it about 1.8 in from the left.
				case HorizontalAlignment.left:
					//camerapos - totalwidth*0.5, since position 0 on a camera is in the center, so half of the total X is the furthest left spot
					//then add in the screenpercentage multiplied by the totalcamwidth to get the new pixel offset percentage
					transform.position = new Vector3(camPosition.x- totalCamWidth*0.5f + (screenPercentage.x * totalCamWidth),transform.position.y,transform.position.z);
					break;
				case HorizontalAlignment.right:
					//camerapos + totalwidth*0.5, since position 0 on a camera is in the center, so half of the total X is the furthest right spot
					//then add in the screenpercentage multiplied by the totalcamwidth to get the new pixel offset percentage
					transform.position = new Vector3(camPosition.x + totalCamWidth*0.5f - (screenPercentage.x * totalCamWidth),transform.position.y,transform.position.z);
					break;
				case HorizontalAlignment.center:
					//camerapos, since position 0 on a camera is in the center, so camera position X = center
					//just add in the screenpercentage multiplied by the totalcamwidth to get the new pixel offset percentage
					transform.position = new Vector3(camPosition.x+(screenPercentage.x * totalCamWidth),transform.position.y,transform.position.z);
					break;
				}
					
				//we do the vertical alignment
				switch(screenAlignment.verticalAlignment)
				{
				case VerticalAlignment.top:
					//camerapos + totalheight*0.5, since position 0 on a camera is in the center, so half of the total Y is the furthest top spot
					//then add in the screenpercentage multiplied by the totalHeight to get the new pixel offset percentage
					transform.position = new Vector3(transform.position.x,camPosition.y+totalCamHeight*0.5f - (screenPercentage.y * totalCamHeight),transform.position.z);
					break;
				case VerticalAlignment.bottom:
					//camerapos - totalheight*0.5, since position 0 on a camera is in the center, so half of the total Y is the furthest bottom spot
					//then add in the screenpercentage multiplied by the totalHeight to get the new pixel offset percentage
					transform.position = new Vector3(transform.position.x,camPosition.y-totalCamHeight*0.5f + (screenPercentage.y * totalCamHeight),transform.position.z);
					break;
				case VerticalAlignment.center:
					//camerapos, since position 0 on a camera is in the center, so camera position Y = center
					//just add in the screenpercentage multiplied by the totalCamheight to get the new pixel offset percentage
					transform.position = new Vector3(transform.position.x,camPosition.y+(screenPercentage.y * totalCamHeight),transform.position.z);
					break;
				}
					
				//this is for if the object that does this screenplacement class has a Renderer
				if(thisRenderer)
				{
					//we move the transform by adding the local anchorpoint
					transform.position += GetLocalAnchorWorldPos();
				}
			}
		}
		else
		{
			//if there is an alignment renderer
			//horizonal positioning
			//then we set the new X position to the bounds of the renderer
			float posX = transform.position.x;
			
			//we do switch statements instead of if statements to make the program run faster if a game has a lot of these components
			switch(screenAlignment.horizontalAlignment)
			{
			case HorizontalAlignment.left:
				// Only the horizontal edge is set here; the object's own anchor is added
				// afterward.
				posX = alignmentRenderer.bounds.center.x - alignmentRenderer.bounds.extents.x;
				break;
			case HorizontalAlignment.right:
				posX = alignmentRenderer.bounds.center.x + alignmentRenderer.bounds.extents.x;
				break;
			case HorizontalAlignment.center:
				posX = alignmentRenderer.bounds.center.x;
				break;
			}
			

			//we set the transform.position of the object to the new x position
			transform.position = new Vector3(posX,transform.position.y,transform.position.z);


			// Vertical positioning
			//then we set the new Y position to the bounds of the renderer
			float posY = transform.position.y;
			
			//we do switch statements instead of if statements to make the program run faster if a game has a lot of these components
			switch(screenAlignment.verticalAlignment)
			{
			case VerticalAlignment.top:
				posY = alignmentRenderer.bounds.center.y + alignmentRenderer.bounds.extents.y;
				break;
			case VerticalAlignment.bottom:
				posY = alignmentRenderer.bounds.center.y - alignmentRenderer.bounds.extents.y;
				break;
			case VerticalAlignment.center:
				posY = alignmentRenderer.bounds.center.y;
				break;
			}
			

			//we set the transform.position of the object to the new y position
			transform.position = new Vector3(transform.position.x,posY,transform.position.z);


			//if thisRenderer exists
			if(thisRenderer)
			{
				//then we will move the transform by the local anchorpoint
				transform.position += GetLocalAnchorWorldPos();
			}
		}
	}
	
	//function for getting the local anchor world position
	private Vector3 GetLocalAnchorWorldPos()
	{
		// z is left at 0, so the anchor shifts only x and y. Percentages of 1 move the object by
		// one half size, putting its edge where its center was.
		return new Vector3
		{
			//x = the negative extent of the renderer * the anchorpoint percentage
			x = -thisRenderer.bounds.extents.x * anchorPointMeshPercentage.x,
			//y = the negative extent of the renderer * the anchorpoint percentage
			y = -thisRenderer.bounds.extents.y * anchorPointMeshPercentage.y
		};
	}
	
	// Support for the icon versions (inspector data changed...)
	public void InspectorUpdate()
	{
		PlaceOnScreen();
	}
	
	//returns the screen resolution as a Vector 2
	public Vector2 GetScreenResolution()
	{
		return new Vector2(Screen.width,Screen.height);
	}
}
