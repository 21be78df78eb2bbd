/*
 * Contract for objects holding a render Camera, set through two SetCamera overloads.
 */
using UnityEngine;

public interface IUseCamera
{
	Camera RenderCamera { get; set; }
	
	void SetCamera();
	void SetCamera(Camera c);
}
