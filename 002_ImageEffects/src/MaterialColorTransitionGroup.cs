using UnityEngine;

/// <summary>
/// Drives several MaterialColorTransitions together, each with its own colours and time. With none
/// assigned, it takes those on this object and its children.
/// </summary>
public class MaterialColorTransitionGroup : MonoBehaviour
{
	public MaterialColorTransition[] mcts;

	public void SnapToHighestAlphaColor()
	{
		foreach(MaterialColorTransition mct in GetMcts())
		{
			mct.SnapToHighestAlphaColor();
		}
	}

	public void SnapToLowestAlphaColor()
	{
		foreach(MaterialColorTransition mct in GetMcts())
		{
			mct.SnapToLowestAlphaColor();
		}
	}

	public void TransitionToHighestAlphaColor()
	{
		foreach(MaterialColorTransition mct in GetMcts())
		{
			mct.TransitionToHighestAlphaColor();
		}
	}

	public void TransitionToLowestAlphaColor()
	{
		foreach(MaterialColorTransition mct in GetMcts())
		{
			mct.TransitionToLowestAlphaColor();
		}
	}

	public void SetInbetweenColor(int fromColorIndex, int toColorIndex, float t)
	{
		foreach(MaterialColorTransition mct in GetMcts())
		{
			mct.SetInbetweenColor(fromColorIndex, toColorIndex, t);
		}
	}

	// Filled on first use, since other components call in from their own Awake.
	private MaterialColorTransition[] GetMcts()
	{
		if(mcts == null || mcts.Length == 0)
		{
			mcts = GetComponentsInChildren<MaterialColorTransition>();
		}
		return mcts;
	}
}
