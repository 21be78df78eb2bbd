/*
 * Forwards UI play and pause presses to start and stop the cube's RotateAround manipulation.
 */
using UnityEngine;

public class ButtonManagerExample : MonoBehaviour
{
	public RotateAround cubeRotateAround;

	public void PlayButtonPressed()
	{
		cubeRotateAround.StartTransformManipulation();
	}

	public void PauseButtonPressed()
	{
		cubeRotateAround.StopTransformManipulation();
	}
}
