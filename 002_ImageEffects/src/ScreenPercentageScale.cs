using UnityEngine;

//this class is for automatically scaling an object so that it covers a certain percentage of the screen

// Force Unity to always run code in editor; no matter if in playmode or not

[ExecuteInEditMode]
public class ScreenPercentageScale : MonoBehaviour 
{
	
	public bool disableOnStart;
	
	public Camera cam;			//The camera that will be calculating the scale of the sprite.
	public Renderer thisRenderer;	//The renderer of the sprite that you want to scale

	public Vector2 screenPercentage = new Vector2();	//the amount of screen space that you want your object to take up. 0.5 = 50% of the screen, where 1.0 = 100% of the screen.

	public ScaleAxis xScaleAxis;							//the axis of your object that you want to use for the x axis scaling
	public ScaleAxis yScaleAxis = ScaleAxis.z;				//the axis of your object that you want to use for the y axis scaling

	
	//Awake is called before Start()
	void Awake () 
	{
		//if we choose not to disable scaling stuff at the start
		if(!disableOnStart)
		{
			//if thisRenderer doesn't exist
			if(thisRenderer == null)
			{
				//set thisRenderer to the object's renderer
				thisRenderer = GetComponent<Renderer>();
			}

			//resize the object to fit within the screen space
			ResizeObject();
			
			//if there is a screen placement class on this object
			ScreenPlacement sp = GetComponent<ScreenPlacement>();
			// Placement runs after resizing because the anchor offset uses the renderer bounds,
			// which the new scale changes.
			if(sp != null)
			{
				//run the screen placement function
				sp.PlaceOnScreen();
			}
		}
	}
	
	//sets the screenPercentage that will be used when resizing the object
	public void ResizeObject(Vector2 inScreenPercentage)
	{
		screenPercentage = inScreenPercentage;
	}
	
	//resizes the actual object
	public void ResizeObject()
	{
		//if the camera and the renderer both exist
		if(cam != null && thisRenderer != null)
		{
			//gets the screen resolution used for calculations
			Vector2 screenResolution = GetScreenResolution();
			
			//the total vertical height of the screenspace of the camera
			float camPixelHeight = cam.orthographicSize * 2f;
			
			//the total horizontal width of the screenspace of the camera
			float camPixelWidth = camPixelHeight * 0.5f * (screenResolution.x / screenResolution.y);
		
			//the scale x that we will multiply the x scale of the object by
			float scaleX = screenPercentage.x * (camPixelWidth/thisRenderer.bounds.extents.x);
			
			//the scale y that we will multiply the y scale of the object by
			float scaleY = screenPercentage.y * 0.5f * (camPixelHeight/thisRenderer.bounds.extents.y);		//*0.5f fixes the top anchor point not scaling properly because for some odd reason 0 to 1,width-wise is the whole screen vertically but only half the screen horizontally
					

			//if scalex <= 0, set it to 1
			if(scaleX <= 0)
			{
				// Guards against zero or negative results, for example from zero extents or
				// percentage, so the object is never collapsed or flipped.
				scaleX = 1.0f;
			}
			
			//if scaley <= 0, set it to 1
			if(scaleY <= 0)
			{
				scaleY = 1.0f;
			}

			//get the object's transform
			Transform objTransform = thisRenderer.gameObject.transform;
			// Axes not named by the enums keep a factor of 1.
			Vector3 axisScale = new Vector3();

			//for the axis enum, if the xscaleaxis is set to being the x axis, then multiple the x axis scale by the scale required to match the screen percentage for the x axis and etc.
			//here we are getting the axis that needs to be scaled using an enum!
			switch(xScaleAxis)
			{
			case ScaleAxis.x:
				axisScale = new Vector3(1.0f*scaleX,1.0f,1.0f);
				break;
			case ScaleAxis.y:
				axisScale = new Vector3(1.0f,1.0f*scaleX,1.0f);
				break;
			case ScaleAxis.z:
				axisScale = new Vector3(1.0f,1.0f,1.0f*scaleX);
				break;
			}
			switch(yScaleAxis)
			{
			case ScaleAxis.x:
				axisScale = new Vector3(axisScale.x*scaleY,axisScale.y,axisScale.z);
				break;
			case ScaleAxis.y:
				axisScale = new Vector3(axisScale.x,1.0f*scaleY,axisScale.z);
				break;
			case ScaleAxis.z:
				axisScale = new Vector3(axisScale.x,axisScale.y,1.0f*scaleY);
				break;
			}


			//gets the old local scale. we are using this as a reference for how we should scale up the object
			Vector3 originalObjLocalScale = objTransform.localScale;
			//sets the new local scale to be the axis scale * the original object local scale
			Vector3 newObjLocalScale = new Vector3(originalObjLocalScale.x * axisScale.x, originalObjLocalScale.y * axisScale.y,originalObjLocalScale.z * axisScale.z);
			
			//set the object local scale to the new objectscale
			objTransform.localScale = newObjLocalScale;


		}
	}
	
	// Support for the icon versions (inspector data changed...)
	public void InspectorUpdate()
	{
		// Called from editor updates; repeated calls compound the scale for the same reason.
		ResizeObject();
	}
	
	//returns the screen resolution as a Vector 2
	public Vector2 GetScreenResolution()
	{
		return new Vector2(Screen.width,Screen.height);
	}
}
