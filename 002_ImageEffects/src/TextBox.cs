/*
 * Stacks several texts vertically and sizes a scroller to their combined height. Text changes go
 * through ChangeText, which always restarts the FormatTextBox coroutine; that coroutine
 * repositions texts, sets the scroll limits, snaps to the start and restarts scrolling unless
 * AllowScroll(false) blocked it.
 */
using UnityEngine;
using System.Collections;

public class TextBox : MonoBehaviour 
{
	public float bufferAtEnd;
	public SpriteText[] spriteTexts = null;
	public float spaceBetweenTexts;

	public Scroller scroller = null;
	private bool scrollBlock = false;
	

	void Start() 
	{
		StartCoroutine(FormatTextBox());
	}
	
	void Display()
	{
		scroller.CalculateScrollLimits();
	}

	public void ChangeText(string newText)
	{
		// Wraps a single text as index 0 of the array overload.
		int[] indexes = new int[1];
		indexes[0] = 0;
		string[] givenStrings = new string[1];
		givenStrings[0] = newText;
		ChangeText(indexes, givenStrings);
	}

	public void ChangeText(int[] spriteTextIndexes, string[] strings)
	{
		for(int i = 0; i < spriteTextIndexes.Length; i ++)
		{
			spriteTexts[spriteTextIndexes[i]].Text = strings[i];
		}

		StartCoroutine(FormatTextBox());
	}

	public IEnumerator FormatTextBox()
	{
		// Defers layout by at least a frame rather than running it inside the same call.
		yield return new WaitForSeconds(0);

		float textHeight = GetTotalTextHeight();
		// Negative totals clamp to 0, which takes the no-scroll branch below.
		float endScrollLimit = Mathf.Clamp(textHeight + bufferAtEnd, 0, float.PositiveInfinity);

	    // Starts at index 1 so the first text keeps its place; each later text sits below the
	    // previous one by that text's world height plus spaceBetweenTexts.
	    for(int i = 1; i < spriteTexts.Length; i ++)
	    {
			Vector3 thisPos = spriteTexts[i].gameObject.transform.position;
			Vector3 prevPos = spriteTexts[i-1].gameObject.transform.position;
			float prevTextHeight = spriteTexts[i-1].gameObject.GetComponent<Renderer>().bounds.size.y;

			spriteTexts[i].gameObject.transform.position = new Vector3(thisPos.x, prevPos.y - prevTextHeight - spaceBetweenTexts, thisPos.z);
	    }
		
		if(endScrollLimit <= 0)
		{
			scroller.SetManualScrollLimits(new Vector2(0, 0));
			scroller.StopScroller();
			yield return new WaitForSeconds(0);
			scroller.SnapToStart();

		}else{
			scroller.manualScrollLimits = new Vector2(0, endScrollLimit);
			scroller.CalculateScrollLimits();
			scroller.StopScroller();
			yield return new WaitForSeconds(0);
			scroller.SnapToStart();
			// Keeps scrolling off after AllowScroll(false).
			if(!scrollBlock)
			{
				scroller.StartScroller();
			}
		}
	}

	private float GetTotalTextHeight()
	{
		float totalHeight = 0;

		for(int i = 0; i < spriteTexts.Length; i ++)
		{
			float height = spriteTexts[i].gameObject.GetComponent<Renderer>().bounds.size.y;
			// Divides by the parent's world y scale to give parent-local height, e.g. height 2
			// under scale 0.5 counts as 4.
			float parentScale = 1/spriteTexts[i].gameObject.transform.parent.lossyScale.y;
			float adjustedHeight = height * parentScale;

			totalHeight += adjustedHeight + spaceBetweenTexts;

			//remove the last addition of space
			if(i == spriteTexts.Length - 1)
			{
				// Three texts give two gaps, not three.
				totalHeight -= spaceBetweenTexts;
			}
		}

		return totalHeight;
	}

	public void ChangeTextRandomGibberish()
	{
		int[] indexes = new int[3];
		indexes[0] = 1;
		indexes[1] = 3;
		indexes[2] = 5;

		string[] randomStrings = new string[indexes.Length];

		for(int i = 0; i < indexes.Length; i ++)
		{
			string randomString = string.Empty;

			//append a random letter to the empty string
			int maxChars = UnityEngine.Random.Range(50, 500);
			// Range with integers excludes the upper bound, so lengths run 50 to 499.
			for(int j = 0; j < maxChars; j ++)
			{
				int lowerCaseValue = UnityEngine.Random.Range(0, 26);
				// Range(0, 26) gives 0 to 25, so letters run a to z.
				char newLetter = (char) (97 + lowerCaseValue);
				randomString  += newLetter;
			}

			randomStrings[i] = randomString;
		}

		ChangeText(indexes, randomStrings);
	}

	public void AllowScroll(bool enable)
	{
		if(enable)
		{
			// Scrolling starts only when a positive limit has been set.
			if(scroller.manualScrollLimits.y > 0)
			{
				scroller.StartScroller();
			}
		}else
		{
			scroller.StopScroller();
		}

		scrollBlock = !enable;
	}
}
