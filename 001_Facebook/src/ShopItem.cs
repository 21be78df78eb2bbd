/*
 * Holds one shop entry: display data and price set in the Inspector, the saved quantity and
 * equipped state filled in at runtime, and the object, material or mesh it unlocks.
 */
using UnityEngine;

[System.Serializable]
public class ShopItem
{
	public string uid;
	public Sprite icon;
	public string name;
	public string description;
	public int cost;
	[HideInInspector]
	[Tooltip("The amount the user has purchased. More than 1 will show the equip button.")]
	public int quanitityPurchased;
	[HideInInspector]
	public bool equipped;
	public Type type;
	
	//Item types
	public GameObject unlockGameObject;
	public Material unlockMaterial;
	public Mesh unlockMesh;
	public bool equippedByDefault;

	public enum Type
	{
		Suit,
		Trail,
		Powerup_Shield,
		Powerup_Boost
	}
}
