/*
 * Loads a delimited string from a TextAsset, or from a PlayerPrefs key if no asset is set, and
 * splits it into textStrings. Entries can then be read, replaced, and joined back with delimiter
 * into that key. Awake imports only when onAwake is set.
 */
using UnityEngine;

public class ImportTextInfo : MonoBehaviour
{
	public bool			onAwake = true;
	public TextAsset	textAsset;
	public string		playerPrefName;
	public string[]		textStrings;
	public string		delimiter = "|";
	public bool			trimStrings = true;
	
	public virtual void Awake() 
	{
		if (onAwake) {
			ImportString();
		}
	}
	
	public void ImportString() 
	{
		if (textAsset != null) {
			ImportString(textAsset.text);
		} else if (playerPrefName.Length > 0) {
			// A missing key returns an empty string, which splits into one empty entry. If there
			// is neither an asset nor a key, textStrings is left unchanged.
			ImportString(PlayerPrefs.GetString(playerPrefName));
		}
	}
	
	public void ImportString(string unseparatedString) 
	{
		// Splits on the first character of delimiter only. With trimStrings every entry is trimmed.
		textStrings = unseparatedString.Split(delimiter[0]);

		// Because trimStrings is part of the loop condition, setting it to false skips trimming
		// entirely.
		for (int i = 0; trimStrings && i < textStrings.Length; i++) {
			textStrings[i] = textStrings[i].Trim();
		}
	}

	public string Get(int index) 
	{
		return textStrings[index];
	}

	public int GetTotal() 
	{
		return textStrings.Length;
	}
	
	public void UpdateValue(int index, string value) 
	{
		// This overload always saves after the change.
		UpdateValue(index, value, true);
	}
	
	public void UpdateValue(int index, string value, bool writeToDisc) 
	{
		textStrings[index] = value.ToString();
		
		if (writeToDisc == true) {
			WriteToDisc();
		}
	}
	
	public void WriteToDisc() 
	{
		// Example: ["a","b","c"] is stored as "a|b|c", with no trailing delimiter.
		if (playerPrefName.Length > 0) {
			string writeComposite = string.Empty;
			
			for (int i = 0; i < textStrings.Length; i++) {
				writeComposite += textStrings[i];
				
				// If it's not the last entry, put in a defined delimiter
				if (i != textStrings.Length - 1) {
					writeComposite += delimiter;
				}
				
			}
			
			PlayerPrefs.SetString(playerPrefName, writeComposite);
		} else {
			Debug.LogWarning("You must supply a PlayerPref name to write to disc!");
		}
	}
}
