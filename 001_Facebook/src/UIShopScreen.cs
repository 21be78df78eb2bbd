/*
 * Drives the shop screen with three item lists: suits, trails and power-ups. Start subscribes to
 * credit and subpage events, builds all three lists, then clicks the default button. PageChange
 * maps a page name to its list and, if that list differs from the current one, disables navigation
 * and swaps pages. The page changer's OnChange then fills the new page's UIShopItems with that
 * list, and OnChangeComplete enables navigation again. The getters read equipped and quantity
 * values that AddItems loaded into the shared ShopItem objects, while UseBoost and UseShield spend
 * one and save the result.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIShopScreen : MonoBehaviour {

	public PageChanger subpageChanger;
	public List<ShopItem> SuitItems;
	public List<ShopItem> TrailItems;
	public List<ShopItem> PowerUpItems;
	private List<ShopItem> selectedItems;
  public Button defaultButton;
  public CurrencySystem currencySystem;
  public Text creditsAmount;
  private static int credits;
  public UIShopItems suitUIShopItems;
  public UIShopItems trailUIShopItems;
  public UIShopItems poweupUIShopItems;
  public UINavButtons navButtons;
  public ModalDialog shopTutorial;

  private string shopKey = "viewedShop";

  private UIShopItems uiShopItems;

  void Start()
  {
    currencySystem.OnCreditsUpdate += OnCreditsUpdate;

    subpageChanger.OnChange += OnSubpageChange;
    subpageChanger.OnChangeComplete += OnSubpageChangeComplete;

    InitItems();
    defaultButton.onClick.Invoke();
  }

  void OnEnable()
  {
		// uiShopItems stays null until the first subpage change; after that each enable rebuilds
		// the current list from saved values.
		if (uiShopItems != null)
		{
      uiShopItems.AddItems(selectedItems);
    }
		navButtons.EnableButtons();
		// The tutorial opens only on the first visit, since the key is saved right after.
		if (!PlayerPrefs.HasKey(shopKey))
		{
			shopTutorial.Open();
			PlayerPrefs.SetInt(shopKey, 1);
		}

    //Set credits just in case the update was while the shop was inactive
    creditsAmount.text = currencySystem.credits.ToString();
  }

  public void InitItems()
  {
    Debug.Log("UIShopScreen::InitItems");
		suitUIShopItems.AddItems(SuitItems);
		trailUIShopItems.AddItems(TrailItems);
		poweupUIShopItems.AddItems(PowerUpItems);

    // Written after all three lists are built, so each of them still applies its default items on
    // a first run.
    PlayerPrefs.SetInt(UIShopItems.firstShopInitKey, 1);
  }

	private void EnableButtons()
	{
	}

	public void PageChange(PageSwapper ps)
	{
		//So if the 'selectedItems' changes, we need to override the current Page with the new items.
		List<ShopItem> newSelectedItems = selectedItems;
		switch (ps.newPageName)
		{
			case "Suits":
				newSelectedItems = SuitItems;
				break;
			case "Trails":
				newSelectedItems = TrailItems;
				break;
			case "PowerUps":
				newSelectedItems = PowerUpItems;
				break;
			default:
				Debug.LogError("UIShopScreen::PageChange() - Page '" + ps.newPageName + "' does not have items associated to it.");
				break;
		}

		// Lists are compared by reference.
		if (selectedItems != newSelectedItems)
		{
			navButtons.DisableButtons();
			selectedItems = newSelectedItems;
      ps.SwapPage();
		}
    else
		Debug.Log("Already is this, no need to page swap.");

	}

  private void OnSubpageChange(GameObject page)
  {
    uiShopItems = page.GetComponent<UIShopItems>();
    uiShopItems.AddItems(selectedItems);
  }

  private void OnSubpageChangeComplete(GameObject page)
  {
    navButtons.EnableButtons();
  }

  private void OnCreditsUpdate(int _credits)
  {
    creditsAmount.text = _credits.ToString();
    credits = _credits;
  }

  void OnDestroy()
  {
    currencySystem.OnCreditsUpdate -= OnCreditsUpdate;

    subpageChanger.OnChange -= OnSubpageChange;
    subpageChanger.OnChangeComplete -= OnSubpageChangeComplete;
  }

  public Material GetSuitEquipped()
  {
    // The first equipped suit wins; null when none is equipped.
    foreach (ShopItem shopItem in SuitItems)
    {
      if (shopItem.equipped)
      {
        return shopItem.unlockMaterial;
      }
    }
    return null;
  }

  public Mesh GetSuitEquippedMesh()
  {
    foreach (ShopItem shopItem in SuitItems)
    {
      if (shopItem.equipped)
      {
        return shopItem.unlockMesh;
      }
    }
    return null;
  }

  public GameObject GetTrailEquipped()
  {
    foreach (ShopItem shopItem in TrailItems)
    {
      if (shopItem.equipped)
      {
        return shopItem.unlockGameObject;
      }
    }
    return null;
  }

  public int GetBoostQuantity()
  {
    foreach (ShopItem shopItem in PowerUpItems)
    {
      if (shopItem.type == ShopItem.Type.Powerup_Boost)
      {
        return shopItem.quanitityPurchased;
      }
    }
    return 0;
  }

  public int UseBoost()
  {
    foreach (ShopItem shopItem in PowerUpItems)
    {
      if (shopItem.type == ShopItem.Type.Powerup_Boost)
      {
        shopItem.quanitityPurchased -= 1;
        // Saved under the power-up list's key so it matches the count OnPurchase stored there.
        PlayerPrefs.SetInt(poweupUIShopItems.GetQuanityKey(shopItem.uid), shopItem.quanitityPurchased);
        return shopItem.quanitityPurchased;
      }
    }
    // Returns 0 when the list has no boost item.
    return 0;
  }

  public int GetShieldQuantity()
  {
    foreach (ShopItem shopItem in PowerUpItems)
    {
      if (shopItem.type == ShopItem.Type.Powerup_Shield)
      {
        return shopItem.quanitityPurchased;
      }
    }
    return 0;
  }

  public int UseShield()
  {
    foreach (ShopItem shopItem in PowerUpItems)
    {
      if (shopItem.type == ShopItem.Type.Powerup_Shield)
      {
        shopItem.quanitityPurchased -= 1;
        // Stored the same way as the boost, so the next AddItems on the power-up list shows the
        // lowered count.
        PlayerPrefs.SetInt(poweupUIShopItems.GetQuanityKey(shopItem.uid), shopItem.quanitityPurchased);
        return shopItem.quanitityPurchased;
      }
    }
    return 0;
  }

}
