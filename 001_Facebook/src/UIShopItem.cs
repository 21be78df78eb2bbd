using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the shop. Power-ups show how many are owned and can always be bought again; a suit
/// or trail shows its buy button until owned, then its equip button, which is off while equipped.
/// </summary>
public class UIShopItem : MonoBehaviour {

  public ShopItem shopItem;
  public Button buyButton;
  public Button equipButtton;
  public Text nameText;
  public Text descriptionText;
  public Text costText;
  public Text quantityText;
  public Image iconImage;

  public void SetItem(ShopItem item)
  {
    shopItem = item;
    nameText.text = item.name;
    descriptionText.text = item.description;
    costText.text = item.cost.ToString();
    iconImage.sprite = item.icon;
    UpdateQuantity();
    UpdateButtons();
  }

  public void Purchased()
  {
    UpdateQuantity();
    UpdateButtons();
  }

  public void UpdateQuantity()
  {
    quantityText.text = shopItem.quanitityPurchased.ToString();
  }

  public void Equipped()
  {
    shopItem.equipped = true;
    UpdateButtons();
  }

  public void Unequip()
  {
    shopItem.equipped = false;
    UpdateButtons();
  }

  private bool IsPowerUp()
  {
    return shopItem.type == ShopItem.Type.Powerup_Shield || shopItem.type == ShopItem.Type.Powerup_Boost;
  }

  private void UpdateButtons()
  {
    bool owned = !IsPowerUp() && shopItem.quanitityPurchased > 0;
    buyButton.gameObject.SetActive(!owned);
    equipButtton.gameObject.SetActive(owned);
    equipButtton.interactable = !shopItem.equipped;
    quantityText.gameObject.SetActive(IsPowerUp());
  }
}
