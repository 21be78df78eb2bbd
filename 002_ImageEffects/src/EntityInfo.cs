/*
 * Holds one row's fields, keeping the given array itself rather than a copy.
 */
using UnityEngine;

[System.Serializable]
public class EntityInfo
{
	public string[]		textStrings;
	
	public EntityInfo(string[] inTextStrings) 
	{
		textStrings = inTextStrings;
	}
}
