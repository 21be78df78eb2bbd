/*
 * Turns the base class's imported rows into a grid: each row is split again on the first character
 * of refineDelimiter and trimmed into an EntityInfo. The grid can then be read, edited by cell and
 * written back to the PlayerPrefs key. Awake imports first and then builds the grid, so
 * textStrings must be filled before CreateEntityInfoArray runs.
 */
using UnityEngine;

public class EntitiesInfo : ImportTextInfo 
{
	public EntityInfo[]	entityInfoArray;
	public string		refineDelimiter = "~";
	public bool			initializePlayerPref;

	public override void Awake() 
	{

		if (onAwake) {
			ImportString();
		}

		// This runs even when onAwake is false, so textStrings must already hold data, for example
		// values set in the inspector.
		CreateEntityInfoArray();
	}
    
    public void CreateEntityInfoArray() 
	{
		entityInfoArray = new EntityInfo[textStrings.Length];

		for (int i = 0; i < textStrings.Length; i++) {
			// Example: the row "a ~ b" becomes ["a", "b"] after trimming. refineDelimiter must not
			// be empty.
			string[] refineTextStrings = textStrings[i].Split(refineDelimiter[0]);

			// Trim the strings
			for (int j = 0; j < refineTextStrings.Length; j++) {
				refineTextStrings[j] = refineTextStrings[j].Trim();
			}

			entityInfoArray[i] = new EntityInfo(refineTextStrings);
		}
	}

	public EntityInfo GetEntityInfo(int index) 
	{
		return entityInfoArray[index];
	}

	public string GetValue(int index, int valueIndex) 
	{
		return entityInfoArray[index].textStrings[valueIndex];
	}

	public int GetTotalEntities() 
	{
		return entityInfoArray.Length;
	}

	public void UpdateValue(int row, int column, string value, bool writeToDisc) 
	{
		entityInfoArray[row].textStrings[column] = value;

		if (writeToDisc == true) {
			WriteToDisc();
		}
	}

	public void WriteToDisc() 
	{
		// With the default delimiters, rows ["a","b"] and ["c"] produce "a~b|c". Neither a row nor
		// the string ends with a delimiter, so a later import yields the same shape.
		if (playerPrefName.Length > 0) {
			string writeComposite = string.Empty;

			for (int i = 0; i < entityInfoArray.Length; i++) {
				for (int j = 0; j < entityInfoArray[i].textStrings.Length; j++) {
					writeComposite += entityInfoArray[i].textStrings[j];

					// When not at end of line, add a refine delimiter
					if (j != entityInfoArray[i].textStrings.Length - 1) {
						writeComposite += refineDelimiter;
					}
				}

				// When not at end of piece, add a delimiter
				if (i != entityInfoArray.Length - 1) {
					writeComposite += delimiter;
				}
			}

			PlayerPrefs.SetString(playerPrefName, writeComposite);
		} else {
			Debug.LogWarning("You must supply a PlayerPref name to write to disc!");
		}
	}

	/// <summary>
	/// Returns on the first exact, case-sensitive match. Every row must have more than column
	/// fields.
	/// </summary>
	public bool ColumnContains(int column, string compareString) 
	{
		for (int i = 0; i < entityInfoArray.Length; i++) {
			if (entityInfoArray[i].textStrings[column] == compareString) {
				return true;
			}
		}

		return false;
	}
}
