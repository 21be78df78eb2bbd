using UnityEngine;

/// <summary>
/// Fades the colour of this object's renderer material between the colours of its list. The
/// highest and lowest alpha colours are the list's most and least opaque ones.
/// </summary>
public class MaterialColorTransition : MonoBehaviour
{
	public Color[] colors = new Color[] { new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f) };
	public float transitionTime = 1f;							//seconds a transition takes
	public MCTPlayMode playMode = MCTPlayMode.once;

	private Renderer thisRenderer;
	private bool transitioning;
	private float timer;
	private Color fromColor;
	private Color toColor;

	void Update()
	{
		if(!transitioning)
		{
			return;
		}

		timer += Time.deltaTime;

		if(timer < transitionTime)
		{
			SetColor(Color.Lerp(fromColor, toColor, timer / transitionTime));
			return;
		}

		SetColor(toColor);
		timer = 0f;

		switch(playMode)
		{
		case MCTPlayMode.once:
			transitioning = false;
			break;
		case MCTPlayMode.loop:
			// Starts again from the first colour.
			break;
		case MCTPlayMode.pingPongLoop:
			Color temp = fromColor;
			fromColor = toColor;
			toColor = temp;
			break;
		}
	}

	public void SnapToHighestAlphaColor()
	{
		SnapToColor(GetHighestAlphaColorIndex());
	}

	public void SnapToLowestAlphaColor()
	{
		SnapToColor(GetLowestAlphaColorIndex());
	}

	public void TransitionToHighestAlphaColor()
	{
		// A fade in has to be drawn to be seen, so a hidden renderer is turned on.
		GetRenderer().enabled = true;
		TransitionToColor(GetHighestAlphaColorIndex());
	}

	public void TransitionToLowestAlphaColor()
	{
		TransitionToColor(GetLowestAlphaColorIndex());
	}

	private void SnapToColor(int colorIndex)
	{
		transitioning = false;
		SetColor(colors[colorIndex]);
	}

	//fade from the current colour to the given one over transitionTime
	private void TransitionToColor(int colorIndex)
	{
		fromColor = GetRenderer().material.color;
		toColor = colors[colorIndex];
		timer = 0f;
		transitioning = true;
	}

	//set the colour t of the way from one colour of the list to another, stopping any transition
	public void SetInbetweenColor(int fromColorIndex, int toColorIndex, float t)
	{
		transitioning = false;
		SetColor(Color.Lerp(colors[fromColorIndex], colors[toColorIndex], t));
	}

	private int GetHighestAlphaColorIndex()
	{
		int index = 0;
		for(int i = 1; i < colors.Length; i ++)
		{
			if(colors[i].a > colors[index].a)
			{
				index = i;
			}
		}
		return index;
	}

	private int GetLowestAlphaColorIndex()
	{
		int index = 0;
		for(int i = 1; i < colors.Length; i ++)
		{
			if(colors[i].a < colors[index].a)
			{
				index = i;
			}
		}
		return index;
	}

	private void SetColor(Color color)
	{
		GetRenderer().material.color = color;
	}

	// Fetched on first use, since other components call in from their own Awake.
	private Renderer GetRenderer()
	{
		if(thisRenderer == null)
		{
			thisRenderer = GetComponent<Renderer>();
		}
		return thisRenderer;
	}
}
