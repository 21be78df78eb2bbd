/*
 * Builds and runs one list of shop entries. AddItems clears the container and loads each item's
 * quantity and equipped state from PlayerPrefs under keys built from itemPrefix and uid. It then
 * spawns a prefab for the item and wires its buy and equip buttons to OnPurchase and OnEquip.
 * Purchases spend credits: power-ups add one to a stored count, while other items are marked as
 * owned once. Equipping saves the item as equipped and, unless allowMultipleEquips is set, first
 * unequips every item in this list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIShopItems : MonoBehaviour {

  public GameObject ShopItemsContainer;
  public GameObject ShopItemPrefab;
  public string itemPrefix;
  public CurrencySystem currencySystem;
  public ModalDialog creditsDialog;
  private string keyPrefix = "shop_";
  private string quantityKey = "_q";
  private string equippedKey = "_e";
  public bool allowMultipleEquips;
	private List<UIShopItem> uiShopItems;

  public static string firstShopInitKey = "firstShopInit";

  void Awake()
  {
  }

  void Start ()
  {
  }

  void Update ()
  {
  }

	public void AddItems(List<ShopItem> shopItems)
	{
		ClearAll();
		uiShopItems = new List<UIShopItem>();
		foreach (ShopItem shopItem in shopItems)
		{
			// Until firstShopInitKey exists, default items are saved as owned and equipped before
			// the saved values are read below.
			if (!PlayerPrefs.HasKey(firstShopInitKey))
				if (shopItem.equippedByDefault)
				{
					Debug.Log("UIShopItems::AddItems() - Default Item Equipped = "+shopItem.name + " : " + shopItem.type.ToString());
					PlayerPrefs.SetInt(GetQuanityKey(shopItem.uid), 1);
					PlayerPrefs.SetInt(GetEquippedKey(shopItem.uid), 1);
				}

		    shopItem.quanitityPurchased = PlayerPrefs.GetInt(GetQuanityKey(shopItem.uid), 0);
		    // Only a stored value of exactly 1 counts as equipped.
		    shopItem.equipped = PlayerPrefs.GetInt(GetEquippedKey(shopItem.uid), 0) == 1 ? true : false;

		    GameObject newItem = UISpawner.CreateComponent(ShopItemPrefab, ShopItemsContainer.transform, Vector3.zero, UISpawner.PositioningType.Local);
		    UIShopItem uiShopItem = newItem.GetComponent<UIShopItem>();
		    uiShopItem.SetItem(shopItem);
		    uiShopItem.buyButton.onClick.AddListener(() => OnPurchase(uiShopItem));
		    uiShopItem.equipButtton.onClick.AddListener(() => OnEquip(uiShopItem));
		    uiShopItems.Add(uiShopItem);
		}
	}

  public void ClearAll()
  {
	  foreach (Transform child in ShopItemsContainer.transform)
	  {
		  // Destroy takes effect at the end of the frame, so old children stay in the container
		  // until then.
		  GameObject.Destroy(child.gameObject);
	  }  
	  uiShopItems = new List<UIShopItem>();
  }

  public void OnPurchase(UIShopItem uiShopItem)
  {
    // A cost equal to the balance is allowed: 100 credits buys a 100-credit item, leaving 0.
    if (currencySystem.credits >= uiShopItem.shopItem.cost)
    {
      //This is a power-up...add one more
      Debug.Log("Purchased: " + uiShopItem.shopItem.name);
      if (uiShopItem.shopItem.type == ShopItem.Type.Powerup_Shield || uiShopItem.shopItem.type == ShopItem.Type.Powerup_Boost)
      {
        // The count comes from PlayerPrefs, so a stored 2 becomes 3 both on screen and on disk.
        int q = PlayerPrefs.GetInt(GetQuanityKey(uiShopItem.shopItem.uid), 0);
        q += 1;
        uiShopItem.shopItem.quanitityPurchased = q;
        PlayerPrefs.SetInt(GetQuanityKey(uiShopItem.shopItem.uid), q);
        uiShopItem.UpdateQuantity();
        currencySystem.RemoveCredits(uiShopItem.shopItem.cost);
      }
      else
      {
        //toggle didPurchase
        uiShopItem.shopItem.quanitityPurchased = 1;
        PlayerPrefs.SetInt(GetQuanityKey(uiShopItem.shopItem.uid), 1);
        uiShopItem.Purchased();
        currencySystem.RemoveCredits(uiShopItem.shopItem.cost);
      }
    }
    else
    {
      Debug.Log("NEW:Not enough credits.");
      GlobalSounds.inst.PlaySound("AlertBing", 0);
      creditsDialog.Open();
    }
  }
  
  public void OnEquip(UIShopItem uiShopItem)
  {
    Debug.Log("Equip: "+uiShopItem.nameText.text);

      //toggle equipped
      if (!allowMultipleEquips)
      {
        foreach (UIShopItem ui in uiShopItems)
        {
          // This includes the item about to be equipped; it is set back to 1 just below.
          PlayerPrefs.SetInt(GetEquippedKey(ui.shopItem.uid), 0);
          ui.Unequip();
        }
      }

      Debug.Log("Equip key = " + GetEquippedKey(uiShopItem.shopItem.uid));
      PlayerPrefs.SetInt(GetEquippedKey(uiShopItem.shopItem.uid), 1);
      uiShopItem.Equipped();
  }

  public string GetQuanityKey(string id)
  {
    // Example: itemPrefix "suit" and id "a1" give "shop_suit_a1_q"; the equipped key ends in "_e"
    // instead.
    return keyPrefix + itemPrefix + "_" + id + quantityKey;
  }

  public string GetEquippedKey(string id)
  {
    return keyPrefix + itemPrefix + "_" + id+ equippedKey;
  }
}
