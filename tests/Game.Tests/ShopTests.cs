/*
 * Tests the shop and credits against a built shop screen. BuildShop wires three tabs, each a
 * PageSwapper that slides its page into a PageChanger lasting 0.5 s. Each page's UIShopItems fills
 * a container with rows made from one row prefab, one row per ShopItem. Purchases, quantities, the
 * equipped suit and credits all go through a CurrencySystem and are saved. Rebuilding the scene or
 * reactivating the shop therefore shows the saved state. Rows are found by their displayed name,
 * so each test reads what a player would see.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static SceneBits;

public class ShopTests : EngineTest
{
    UIShopScreen shop;
    CurrencySystem currency;
    GameObject creditsDialog;
    readonly Dictionary<string, Button> tabs = new Dictionary<string, Button>();
    readonly Dictionary<string, UIShopItems> pages = new Dictionary<string, UIShopItems>();

    static ShopItem Item(string name, int cost, ShopItem.Type type, bool byDefault = false)
    {
        // The material is named after the item, so the equipped suit can be checked by its
        // material name; only the Standard suit is equipped by default.
        return new ShopItem { uid = name.ToLower(), name = name, cost = cost, type = type, unlockMaterial = Mat(name), equippedByDefault = byDefault };
    }

    // The shop screen: tab buttons with their page swappers, a page per tab with its rows, the credits and tutorial dialogs.
    void BuildShop()
    {
        EngineHost.Build(() =>
        {
            Obj("Sounds").AddComponent<GlobalSounds>();
            currency = Obj("Currency").AddComponent<CurrencySystem>();
            GameObject row = Obj("Row");
            UIShopItem item = row.AddComponent<UIShopItem>();
            item.buyButton = Obj("Buy", row.transform).AddComponent<Button>();
            item.equipButtton = Obj("Equip", row.transform).AddComponent<Button>();
            item.nameText = Obj("Name", row.transform).AddComponent<Text>();
            item.descriptionText = Obj("Description", row.transform).AddComponent<Text>();
            item.costText = Obj("Cost", row.transform).AddComponent<Text>();
            item.quantityText = Obj("Quantity", row.transform).AddComponent<Text>();
            item.iconImage = Obj("Icon", row.transform).AddComponent<Image>();
            // Turned into a prefab so each page fills its container with copies of this row.
            EngineHost.MakePrefab(row);

            GameObject screen = Obj("Shop");
            shop = screen.AddComponent<UIShopScreen>();
            shop.currencySystem = currency;
            shop.creditsAmount = Obj("Credits", screen.transform).AddComponent<Text>();
            creditsDialog = Obj("CreditsDialog", screen.transform);
            creditsDialog.AddComponent<ModalDialog>();
            // Both dialogs start hidden; the asserts treat an active dialog as opened by the shop.
            creditsDialog.SetActive(false);
            GameObject tutorial = Obj("ShopTutorial", screen.transform);
            shop.shopTutorial = tutorial.AddComponent<ModalDialog>();
            tutorial.SetActive(false);
            shop.SuitItems = new List<ShopItem> { Item("Standard", 0, ShopItem.Type.Suit, true), Item("Red", 100, ShopItem.Type.Suit), Item("Gold", 400, ShopItem.Type.Suit) };
            shop.TrailItems = new List<ShopItem> { Item("Smoke", 50, ShopItem.Type.Trail), Item("Fire", 80, ShopItem.Type.Trail) };
            shop.PowerUpItems = new List<ShopItem> { Item("Shield", 30, ShopItem.Type.Powerup_Shield), Item("Boost", 40, ShopItem.Type.Powerup_Boost) };

            GameObject pageRoot = Obj("Pages", screen.transform);
            pageRoot.AddComponent<RectTransform>().sizeDelta = new Vector2(800, 400);
            shop.subpageChanger = pageRoot.AddComponent<PageChanger>();
            // 0.5 s slides are why the helpers wait 0.6 s after a tab click.
            shop.subpageChanger.duration = 0.5f;
            shop.navButtons = Obj("Tabs", screen.transform).AddComponent<UINavButtons>();
            var entries = new List<PageToPrefab>();
            foreach (string name in new[] { "Suits", "Trails", "PowerUps" })
            {
                GameObject page = Rect(name, pageRoot.transform, Vector2.zero, new Vector2(800, 400)).gameObject;
                UIShopItems list = pages[name] = page.AddComponent<UIShopItems>();
                list.ShopItemsContainer = Obj("Container", page.transform);
                list.ShopItemPrefab = row;
                list.itemPrefix = name.ToLower();
                list.currencySystem = currency;
                list.creditsDialog = creditsDialog.GetComponent<ModalDialog>();
                entries.Add(new PageToPrefab { page = name, prefab = page });

                Button tab = tabs[name] = Obj(name + "Tab", shop.navButtons.transform).AddComponent<Button>();
                PageSwapper swapper = tab.gameObject.AddComponent<PageSwapper>();
                swapper.newPageName = name;
                swapper.ExitTo = Directions.Left;
                swapper.targetPageChanger = shop.subpageChanger;
                // A tab click goes through the shop's PageChange with that tab's swapper, not
                // through the swapper alone.
                tab.onClick.AddListener(() => shop.PageChange(swapper));
            }
            // The entry names match the swappers' newPageName, so each tab finds its page.
            pageRoot.GetComponent<PageSelector>().pageList = entries.ToArray();
            shop.navButtons.buttons = tabs.Values.ToArray();
            shop.defaultButton = tabs["Suits"];
            shop.suitUIShopItems = pages["Suits"];
            shop.trailUIShopItems = pages["Trails"];
            shop.poweupUIShopItems = pages["PowerUps"];
        });
        // 0.6 s lets the first page come up and its rows be built.
        EngineHost.StepSeconds(0.6f);
    }

    static void Click(Button button)
    {
        button.OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Left });
        EngineHost.Step();
    }

    void OpenTab(string name)
    {
        Click(tabs[name]);
        EngineHost.StepSeconds(0.6f);
    }

    UIShopItem[] Rows(string page)
    {
        return pages[page].ShopItemsContainer.transform.GetComponentsInChildren<UIShopItem>();
    }

    UIShopItem Row(string page, string name)
    {
        // Single throws when no row, or more than one, shows that name.
        return Rows(page).Single(r => r.nameText.text == name);
    }

    static string Names(UIShopItem[] rows)
    {
        return string.Join(",", rows.Select(r => r.nameText.text));
    }

    [Fact]
    public void CreditsComeFromTheScoreNeverGoBelowZeroAndAreSaved()
    {
        BuildShop();
        int seen = -1;
        currency.OnCreditsUpdate += c => seen = c;
        // A score of 100 gives 13 credits, and the event reports the total.
        Assert.Equal(13, currency.ScoreToCredits(100, true));
        // A score of 7 earns nothing, and the last reported total stays 13.
        Assert.Equal(0, currency.ScoreToCredits(7));
        Assert.Equal(13, seen);

        CurrencySystem next = null;
        EngineHost.Build(() => next = Obj("NextScene").AddComponent<CurrencySystem>());
        EngineHost.Step();
        // A CurrencySystem made in a later build reads the saved 13.
        Assert.Equal(13, next.credits);

        currency.AddCredits(20);
        // 13 + 20 = 33, and taking 50 stops at 0 rather than going negative.
        currency.RemoveCredits(50);
        Assert.Equal(0, currency.credits);
        Assert.Equal(0, seen);
        currency.AddCredits(5);
        Object.Destroy(currency.gameObject);
        EngineHost.Step();
        EngineHost.Build(() => next = Obj("NextScene").AddComponent<CurrencySystem>());
        EngineHost.Step();
        // The 5 added just before the component was destroyed is read back by a new one.
        Assert.Equal(5, next.credits);
    }

    [Fact]
    public void EachTabListsItsItemsAsRows()
    {
        BuildShop();
        Assert.Equal("Standard,Red,Gold", Names(Rows("Suits")));
        Assert.True(Row("Suits", "Standard").shopItem.equipped);
        Assert.True(Row("Suits", "Red").buyButton.gameObject.activeSelf);

        Click(tabs["Trails"]);
        // All tabs lock while the slide runs and unlock once it ends.
        Assert.All(tabs.Values, t => Assert.False(t.interactable));
        EngineHost.StepSeconds(0.6f);
        Assert.All(tabs.Values, t => Assert.True(t.interactable));
        Assert.Equal("Smoke,Fire", Names(Rows("Trails")));

        OpenTab("PowerUps");
        Assert.Equal("Shield,Boost", Names(Rows("PowerUps")));
        Assert.Equal("0", Row("PowerUps", "Boost").quantityText.text);
    }

    [Fact]
    public void BuyingTakesTheCostOnlyWhenThereAreEnoughCredits()
    {
        BuildShop();
        currency.AddCredits(200);
        UIShopItem red = Row("Suits", "Red");
        Click(red.buyButton);
        // 200 − 100 leaves 100, and the credits text shows it.
        Assert.Equal("100", shop.creditsAmount.text);
        Assert.False(red.buyButton.gameObject.activeSelf);
        Assert.True(red.equipButtton.gameObject.activeSelf);

        UIShopItem gold = Row("Suits", "Gold");
        Click(gold.buyButton);
        // Gold costs 400 with only 100 held, so the credits dialog opens and nothing is taken.
        Assert.True(creditsDialog.activeSelf);
        Assert.Equal(100, currency.credits);
        Assert.True(gold.buyButton.gameObject.activeSelf);

        OpenTab("PowerUps");
        UIShopItem shield = Row("PowerUps", "Shield");
        for (int i = 0; i < 4; i++) Click(shield.buyButton);
        // At 30 each from 100 credits, three buys leave 10; the fourth cannot be paid, so it adds
        // nothing.
        Assert.Equal("3", shield.quantityText.text);
        Assert.Equal(10, currency.credits);
    }

    [Fact]
    public void EquippingOneSuitUnequipsTheOthersAndGoesToTheSuitManager()
    {
        BuildShop();
        SuitManager suits = null;
        SkinnedMeshRenderer body = null;
        EngineHost.Build(() =>
        {
            GameObject player = Obj("Player");
            suits = player.AddComponent<SuitManager>();
            body = player.AddComponent<SkinnedMeshRenderer>();
            Set(suits, "mainBody", body);
            Set(suits, "leftWing", Obj("LeftWing", player.transform).AddComponent<MeshRenderer>());
            Set(suits, "rightWing", Obj("RightWing", player.transform).AddComponent<MeshRenderer>());
            Set(suits, "devMaterial", Mat("Dev"));
        });
        EngineHost.Step();
        currency.AddCredits(500);
        Click(Row("Suits", "Red").buyButton);
        // 500 − 100 − 400 spends all the credits on the two suits.
        Click(Row("Suits", "Gold").buyButton);

        Click(Row("Suits", "Red").equipButtton);
        Click(Row("Suits", "Gold").equipButtton);
        // Equipping Gold unequips Red and the default Standard; only unequipped rows keep a usable
        // equip button.
        Assert.Equal(new[] { false, false, true }, Rows("Suits").Select(r => r.shopItem.equipped));
        Assert.Equal(new[] { true, true, false }, Rows("Suits").Select(r => r.equipButtton.interactable));

        suits.NewSuit(shop.GetSuitEquipped());
        // The suit manager puts the equipped item's material, named Gold, on the body.
        Assert.Equal("Gold", body.sharedMaterial.name);

        // Started again with the same saves, the shop keeps the equipped suit.
        EngineHost.Reset();
        // Set again after the reset so the rebuilt shop reads the same saves.
        EngineHost.PersistentDataPath = dataPath;
        BuildShop();
        Assert.Equal("Gold", shop.GetSuitEquipped().name);
        Assert.True(Row("Suits", "Gold").shopItem.equipped);
    }

    [Fact]
    public void TheShopTutorialOpensOnTheFirstVisitOnly()
    {
        BuildShop();
        Assert.True(shop.shopTutorial.gameObject.activeSelf);
        // Once closed, the tutorial stays closed when the shop is shown again.
        shop.shopTutorial.Close();
        shop.gameObject.SetActive(false);
        shop.gameObject.SetActive(true);
        EngineHost.Step();
        Assert.False(shop.shopTutorial.gameObject.activeSelf);
    }

    [Fact]
    public void UsingABoostOrShieldLowersItsSavedCount()
    {
        BuildShop();
        currency.AddCredits(1000);
        OpenTab("PowerUps");
        // Three boosts at 40 and one shield at 30, all within 1000 credits.
        for (int i = 0; i < 3; i++) Click(Row("PowerUps", "Boost").buyButton);
        Click(Row("PowerUps", "Shield").buyButton);

        // Each use returns the count left: 3 boosts become 2, and 1 shield becomes 0.
        Assert.Equal(2, shop.UseBoost());
        Assert.Equal(0, shop.UseShield());
        // Shown again, the shop rebuilds its rows from the saved counts.
        shop.gameObject.SetActive(false);
        shop.gameObject.SetActive(true);
        EngineHost.Step();
        Assert.Equal("2", Row("PowerUps", "Boost").quantityText.text);
        Assert.Equal("0", Row("PowerUps", "Shield").quantityText.text);
        Click(Row("PowerUps", "Boost").buyButton);
        // One more boost on the saved 2 makes 3.
        Assert.Equal(3, shop.GetBoostQuantity());
    }
}
