/*
 * Reveals a string one character at a time on a SpriteText, every charFrequency seconds.
 * ChangeText restarts the reveal, ForceDialogueComplete shows it all at once, and
 * GetDialogueComplete reports whether the whole string is shown.
 */
using UnityEngine;
using System.Collections;

public class TextDialogue : MonoBehaviour 
{
	public bool atStart;
	
	public SpriteText spriteText;
	public float charFrequency = 2/100f;
	
	private string currentText;
	private string displayedText;
	
	private bool dialogueComplete;		
		
	void Start()
	{
		if(atStart)
		{
			DisplayAgain();
		}
	}
	
	public void DisplayAgain()
	{
		ChangeText(spriteText.text);
	}
	
	public void ChangeText(string inText)
	{
		displayedText = string.Empty;
		currentText = inText;
		spriteText.GetComponent<Renderer>().enabled = true;

		// Stops any earlier reveal so two never append at once.
		StopAllCoroutines();
		StartCoroutine(AnimateText());
	}
	
	IEnumerator AnimateText()
	{
		dialogueComplete = false;
		// Keeps waiting after completion until stopped by ChangeText, ForceDialogueComplete or
		// HideText.
		while(true)		
		{
			if( !dialogueComplete && displayedText.Length < currentText.Length)
			{
				displayedText += currentText[displayedText.Length];
				spriteText.Text = displayedText;
				
				if(displayedText.Length == currentText.Length)
				{
					dialogueComplete = true;
				
				}
				
			}
			yield return new WaitForSeconds(charFrequency);			
		}				
	}
	
	public void ForceDialogueComplete()
	{
		StopAllCoroutines();
		displayedText = currentText;
		spriteText.Text  = displayedText;
		dialogueComplete = true;
	}
	
	public void HideText()
	{
		StopAllCoroutines();
		spriteText.GetComponent<Renderer>().enabled = false;
	}		
	
	public bool GetDialogueComplete()
	{
		return dialogueComplete;
	}	
	
}
