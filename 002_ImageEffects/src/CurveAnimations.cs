using System.Linq;
using UnityEngine;

//classes and variables here are used for timing events and for scripted animation
public class CurveAnimations : MonoBehaviour
{
	[HideInInspector]
	public AnimationCurve positionCurveX;
	
	[HideInInspector]
	public AnimationCurve positionCurveY;
	
	[HideInInspector]
	public AnimationCurve positionCurveZ;
	
	[HideInInspector]
	public AnimationCurve rotationCurveW;
	
	[HideInInspector]
	public AnimationCurve rotationCurveX;

	[HideInInspector]
	public AnimationCurve rotationCurveY;

	[HideInInspector]
	public AnimationCurve rotationCurveZ;
	
	[HideInInspector]
	public AnimationCurve scaleCurveX;
	
	[HideInInspector]
	public AnimationCurve scaleCurveY;
	
	[HideInInspector]
	public AnimationCurve scaleCurveZ;

	
	[HideInInspector]
	public AnimationCurve velocityCurveX;
	
	[HideInInspector]
	public AnimationCurve velocityCurveY;
	
	[HideInInspector]
	public AnimationCurve velocityCurveZ;

	[HideInInspector]
	public AnimationCurve angularVelocityCurveX;
	
	[HideInInspector]
	public AnimationCurve angularVelocityCurveY;
	
	[HideInInspector]
	public AnimationCurve angularVelocityCurveZ;
	
	
	[HideInInspector]
	public AnimationCurve[] floatVariables;	//this is used to use curves as inline variable values
	
	
	//definition for how to get the position of the object using the animation curves at a certain time
	//this is used for playing back the animations recorded by the ObjectAnimator by using this Component in an external script
	public Vector3 GetPosition(float time)
	{
		// Each axis comes from its own curve, so all three position curves must be assigned before
		// this is called or it throws on the null one.
		return new Vector3(positionCurveX.Evaluate(time), positionCurveY.Evaluate(time), positionCurveZ.Evaluate(time));
	}
	
	
	//definition for how to get the rotation of the object using the animation curves at a certain time
	public Quaternion GetRotation(float time)
	{
		// The four curves are read separately and the result is not normalized, so values between
		// keyframes may not form a unit quaternion.
		return new Quaternion(rotationCurveX.Evaluate(time),rotationCurveY.Evaluate(time),rotationCurveZ.Evaluate(time),rotationCurveW.Evaluate(time));
	}

		
	//definition for how to get the scale of the object using the animation curves at a certain time
	public Vector3 GetScale(float time)
	{
		return new Vector3(scaleCurveX.Evaluate(time), scaleCurveY.Evaluate(time), scaleCurveZ.Evaluate(time));
	}
	
	
	//definition for how to get the velocity of the object using the animation curves at a certain time
	public Vector3 GetVelocity(float time)
	{
		return new Vector3(velocityCurveX.Evaluate(time), velocityCurveY.Evaluate(time), velocityCurveZ.Evaluate(time));
	}
	
	
	//definition for how to get the angular velocity of the object using the animation curves at a certain time
	public Vector3 GetAngularVelocity(float time)
	{
		return new Vector3(angularVelocityCurveX.Evaluate(time), angularVelocityCurveY.Evaluate(time), angularVelocityCurveZ.Evaluate(time));
	}
	
	
	//these functions are used in case you want to create or replace curves in an overriden Start. these are called from the Event Timing Related Functions
    public void CreatePositionCurves(Keyframe[] xKeyframes, Keyframe[] yKeyframes, Keyframe[] zKeyframes, float smoothWeight)
	{
		// Each curve is rebuilt from scratch and then smoothed, so any tangents set on the old
		// curve are lost.
		positionCurveX = new AnimationCurve(xKeyframes);
		positionCurveX = SmoothFrames(positionCurveX,smoothWeight);
		positionCurveY = new AnimationCurve(yKeyframes);
		positionCurveY = SmoothFrames(positionCurveY,smoothWeight);
		positionCurveZ = new AnimationCurve(zKeyframes);
		positionCurveZ = SmoothFrames(positionCurveZ,smoothWeight);
	}
	
	
	//these functions are used in case you want to create or replace curves in an overriden Start. these are called from the Event Timing Related Functions
    public void CreateRotationCurves(Keyframe[] xKeyframes, Keyframe[] yKeyframes, Keyframe[] zKeyframes, Keyframe[] wKeyframes, float smoothWeight)
	{
		rotationCurveX = new AnimationCurve(xKeyframes);
		rotationCurveX = SmoothFrames(rotationCurveX,smoothWeight);
		rotationCurveY = new AnimationCurve(yKeyframes);
		rotationCurveY = SmoothFrames(rotationCurveY,smoothWeight);
		rotationCurveZ = new AnimationCurve(zKeyframes);
		rotationCurveZ = SmoothFrames(rotationCurveZ,smoothWeight);
		rotationCurveW = new AnimationCurve(wKeyframes);
		rotationCurveW = SmoothFrames(rotationCurveW,smoothWeight);
	}
	
	
	//these functions are used in case you want to create or replace curves in an overriden Start. these are called from the Event Timing Related Functions
    public void CreateScaleCurves(Keyframe[] xKeyframes, Keyframe[] yKeyframes, Keyframe[] zKeyframes, float smoothWeight)
	{
		scaleCurveX = new AnimationCurve(xKeyframes);
		scaleCurveX = SmoothFrames(scaleCurveX,smoothWeight);
		scaleCurveY = new AnimationCurve(yKeyframes);
		scaleCurveY = SmoothFrames(scaleCurveY,smoothWeight);
		scaleCurveZ = new AnimationCurve(zKeyframes);
		scaleCurveZ = SmoothFrames(scaleCurveZ,smoothWeight);
	}

	
	//these functions are used in case you want to create or replace curves in an overriden Start. these are called from the Event Timing Related Functions
    public void CreateVelocityCurves(Keyframe[] xKeyframes, Keyframe[] yKeyframes, Keyframe[] zKeyframes, float smoothWeight)
	{
		velocityCurveX = new AnimationCurve(xKeyframes);
		velocityCurveX = SmoothFrames(velocityCurveX,smoothWeight);
		velocityCurveY = new AnimationCurve(yKeyframes);
		velocityCurveY = SmoothFrames(velocityCurveY,smoothWeight);
		velocityCurveZ = new AnimationCurve(zKeyframes);
		velocityCurveZ = SmoothFrames(velocityCurveZ,smoothWeight);
	}

	
	//these functions are used in case you want to create or replace curves in an overriden Start. these are called from the Event Timing Related Functions
    public void CreateAngularVelocityCurves(Keyframe[] xKeyframes, Keyframe[] yKeyframes, Keyframe[] zKeyframes, float smoothWeight)
	{
		angularVelocityCurveX = new AnimationCurve(xKeyframes);
		angularVelocityCurveX = SmoothFrames(angularVelocityCurveX,smoothWeight);
		angularVelocityCurveY = new AnimationCurve(yKeyframes);
		angularVelocityCurveY = SmoothFrames(angularVelocityCurveY,smoothWeight);
		angularVelocityCurveZ = new AnimationCurve(zKeyframes);
		angularVelocityCurveZ = SmoothFrames(angularVelocityCurveZ,smoothWeight);
	}


	//sets the total number of float variable curves being used
	public void SetTotalFloatVariables(int n)
	{
		// This replaces the whole array, so every earlier float curve is dropped and each slot
		// stays null until CreateOtherFloatVariablesCurves fills it.
		floatVariables = new AnimationCurve[n];
	}


	//these functions are used in case you want to create or replace curves in an overriden Start. these are called from the Event Timing Related Functions
	public void CreateOtherFloatVariablesCurves(int curveID, Keyframe[] keyframes, float smoothWeight)
	{
		// curveID must be below the count given to SetTotalFloatVariables, or the array index
		// throws.
		floatVariables[curveID] = new AnimationCurve(keyframes);
		floatVariables[curveID] = SmoothFrames(floatVariables[curveID],smoothWeight);
	}
	
	
	//used for scripted animation. it retrieves a float that can be used for anything. In order to use this, you must go to the Inspector menu for your scripted animation and add more float variable curves and use the Animate Float Variable in the Advanced Events Timing menu to the actions that you want
	public float GetFloatVariable(int curveID,float time)
	{
		// Throws if this slot was never filled after SetTotalFloatVariables, since the entry is
		// still null.
		return floatVariables[curveID].Evaluate(time);
	}

	//smooths a curve based on smoothWeight from the AnimationSmoother class	
    AnimationCurve SmoothFrames(AnimationCurve animationCurve,float smoothWeight)
    {
        
		// Every keyframe gets the same weight, and the curve passed in is changed in place and
		// returned, not copied.
		for(int i = 0; i < animationCurve.length; i++)
        {
            // A weight of 0 gives the default tangents; other values bend them, so larger weights
            // can overshoot between keys.
            animationCurve.SmoothTangents(i, smoothWeight);
        }

        return animationCurve;

    }
}
