/*
 * Tests the store screens against listings served by the engine host. Listing registers a handler
 * that answers the store_retrieve_listing event with the given items, reloads the store and steps
 * once. Menus and popups read items through StoreModule after that. Currency comes from
 * PlayerCloud; receipts, prices and Tapjoy placements come from the platform classes the tests
 * drive. Popups are shown through DoozyHelper, and their payloads or visibility are read through
 * PopupObserver and UIElement.
 */
using System;
using System.Linq;
using DoozyUI;
using GA;
using GA.Modules.Store;
using GA.UI;
using Newtonsoft.Json;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests : EngineTest
{
    /// <summary>
    /// Builds one listing entry. value is fixed at 100, and date_range.endDate is a Unix time in
    /// milliseconds, with 0 as the default.
    /// </summary>
    static object Item(string id, string category, string currency = "Gold", float cost = 10, int purchased = 0, long endDate = 0)
    {
        return new { id, category, currency_type = currency, cost, value = 100, purchased, date_range = new { endDate } };
    }

    static void Listing(params object[] items)
    {
        // The handler is replaced on every call, so a later Listing changes what the next reload
        // receives.
        GameServer.Handle("LogEventRequest", "store_retrieve_listing", request => Json(JsonConvert.SerializeObject(new { scriptData = new { type = "main", items } })));
        StoreModule.ReloadStore();
        EngineHost.Step();
    }

    /// <summary>
    /// Ten items: four gold, two gem, one chest, one potion and two overflow chests priced in Gems
    /// (30 and 60).
    /// </summary>
    static readonly object[] Shop =
    {
        Item("gold1", "gold"), Item("gold2", "gold"), Item("gold3", "gold"), Item("gold4", "gold"),
        Item("gems1", "gem", "USD", 0.99f), Item("ga_cashbundle_01", "gem", "USD", 4.99f),
        Item("chest1", "chest"), Item("potion1", "potion"),
        Item("overflow_chest_silver", "overflow", "Gems", 30), Item("overflow_chest_gold", "overflow", "Gems", 60),
    };

    static StoreMenu Menu(bool updateOnStart = false)
    {
        var go = new GameObject("store");
        go.SetActive(false);
        var menu = go.AddComponent<StoreMenu>();
        menu.updateOnStart = updateOnStart;
        // Each store is placed 1000 units lower than the one before, so chest, at index 2, sits at
        // y -2000.
        menu.stores = new[] { "gold", "gem", "chest", "potion" }.Select((category, i) =>
        {
            var store = Part<StoreManager>(go, category);
            store.category = category;
            ((RectTransform)store.transform).anchoredPosition = new Vector2(0, -1000 * i);
            return store;
        }).ToArray();
        menu.scroll = Part<ScrollRect>(go, "scroll");
        menu.scroll.content = (RectTransform)Child(menu.scroll.gameObject, "content").transform;
        menu.shelfContainer = menu.scroll.content;
        menu.shelfPrefab = (RectTransform)Child(go, "shelf").transform;
        menu.shelfSpacerPrefab = (RectTransform)Child(go, "spacer").transform;
        // The normalized scroll position used for the gem category; the NotEnoughGems test expects
        // exactly this value.
        menu.gemCategoryPosition = 0.4f;
        go.SetActive(true);
        EngineHost.Step();
        return menu;
    }

    [Fact]
    public void StoreMenuBuildsShelvesForEveryStore()
    {
        var early = Menu(updateOnStart: true);
        // A menu with updateOnStart asks for the listing only after time passes, so 1.2 seconds
        // are run before checking the request.
        EngineHost.Run(1.2f);
        Assert.NotNull(Sent("store_retrieve_listing"));
        var menu = Menu();
        // A menu without updateOnStart still requests chest tier info on start.
        Assert.NotNull(Sent("retrieve_chest_tierinfo"));
        Listing(Shop);
        Assert.Equal(10, early.shelfContainer.childCount);
        Assert.Equal(5, menu.shelfContainer.GetComponentsInChildren<RectTransform>().Count(t => t.name == "spacer(Clone)"));
        Assert.Equal(5, menu.shelfContainer.GetComponentsInChildren<RectTransform>().Count(t => t.name == "shelf(Clone)"));
        // The expected content height is written as 5 × 140 + 5 × 540, which is 3400.
        Assert.Equal(5 * 140 + 5 * 540, menu.scroll.content.sizeDelta.y);
        Assert.Equal(70, menu.scroll.content.anchoredPosition.y);
        Assert.False(menu.shelfPrefab.gameObject.activeSelf);

        menu.SetScrollPositionToCategory("chest");
        // Scrolling to chest moves the content to y 2000, the negation of the chest store's -2000.
        // Gold, at index 0, goes back to 0.
        Assert.Equal(2000, menu.scroll.content.anchoredPosition.y);
        menu.SetScrollPositionToCategory("gold");
        Assert.Equal(0, menu.scroll.content.anchoredPosition.y);

        var late = Menu(updateOnStart: true);
        EngineHost.Run(1.2f);
        Assert.Equal(10, late.shelfContainer.childCount);
        Listing(Shop);
        // Reloading the same listing keeps ten children, all active, so rebuilding does not
        // duplicate shelves.
        Assert.Equal(10, late.shelfContainer.childCount);
        Assert.All(late.shelfContainer.Cast<Transform>(), child => Assert.True(child.gameObject.activeSelf));

        int before = menu.shelfContainer.childCount;
        Listing(Shop.Take(7).ToArray());
        // Seven listing requests are expected across the whole test. A shorter listing then leaves
        // this menu's shelf count unchanged.
        Assert.Equal(7, GameServer.Received.Count(r => r.GetString("eventKey") == "store_retrieve_listing"));
        Assert.Equal(before, menu.shelfContainer.childCount);
    }

    static OpenWithGems GemButton(GameObject parent)
    {
        var go = Child(parent, "openWithGems");
        go.SetActive(false);
        go.AddComponent<Button>();
        var button = go.AddComponent<OpenWithGems>();
        // priceText is set through EngineHost.SetField before activation, so the button has its
        // text at start.
        EngineHost.SetField(button, "priceText", Part<Text>(go, "price"));
        go.SetActive(true);
        return button;
    }

    [Fact]
    public void OpenWithGemsBuysWithEnoughGemsElseOffersGems()
    {
        Listing(Shop);
        PlayerCloud.Load(Json("{'currency':{'Gems':50}}"));
        Prefab("PopupChestSlotsFullBuyGems", typeof(UIElement), typeof(PopupObserver));
        var button = GemButton(new GameObject("popup"));
        int clicks = 0;
        button.OnClickedOpenWithGemsButton = () => clicks++;

        // With 50 Gems, the 30-Gem silver chest is affordable, so a click calls
        // OnClickedOpenWithGemsButton.
        button.SetItem(StoreModule.GetStoreItemById("overflow_chest_silver"));
        Assert.Equal("30", button.GetComponentInChildren<Text>().text);
        button.OnClickedGemButton();
        Assert.Equal(1, clicks);

        button.SetItem(StoreModule.GetStoreItemById("overflow_chest_gold"));
        // The 60-Gem gold chest costs more than the 50 held, so the click opens
        // PopupChestSlotsFullBuyGems with the button as payload instead. Afterwards the button is
        // interactable again.
        button.SetEnable(false);
        button.OnClickedGemButton();
        object payload = null;
        UnityEngine.Object.FindObjectOfType<PopupObserver>().onOpenEvent = p => payload = p;
        EngineHost.Step();
        Assert.Equal(1, clicks);
        Assert.Same(button, payload);
        Assert.True(button.GetComponent<Button>().interactable);
    }

    static void ChestPopupPrefab()
    {
        var root = EngineHost.NewPrefab("PopupChestSlotsFull");
        root.AddComponent<UIElement>();
        root.AddComponent<PurchaseHandlerChest>();
        var popup = root.AddComponent<PopupChestSlotsFull>();
        EngineHost.SetField(popup, "popupObserver", root.AddComponent<PopupObserver>());
        EngineHost.SetField(popup, "openWithGems", GemButton(root));
        EngineHost.SetField(popup, "ItemImage", Part<Image>(root, "image"));
        // The sprite chosen for the payload "ChestGold" is expected to be the one named "gold".
        EngineHost.SetField(popup, "chestImages", new[] { new Sprite { name = "silver" }, new Sprite { name = "gold" } });
        EngineHost.RegisterResource("PopupChestSlotsFull", root);
    }

    [Fact]
    public void PopupChestSlotsFullOpensTheOverflowChestWithGems()
    {
        Listing(Shop);
        PlayerCloud.Load(Json("{'currency':{'Gems':100}}"));
        ChestPopupPrefab();
        OverflowChestManager.ItemId = "overflow_chest_gold";
        DoozyHelper.Get.ShowModalWindow("PopupChestSlotsFull", "ChestGold");
        EngineHost.Step();
        EngineHost.Step();
        var popup = UnityEngine.Object.FindObjectOfType<PopupChestSlotsFull>();
        var button = popup.GetComponentInChildren<OpenWithGems>();
        Assert.Equal("gold", popup.GetComponentsInChildren<Image>().First(i => i.name == "image").sprite.name);
        Assert.Equal("60", button.GetComponentInChildren<Text>().text);

        // No reply is registered yet. The button is disabled while the request is out, re-enabled
        // after the failed step, and the popup and ItemId stay as they were.
        button.OnClickedGemButton();
        Assert.False(button.GetComponent<Button>().interactable);
        Assert.Equal("overflow_chest_gold", Sent("store_purchase_item").GetString("item_id"));
        Assert.Equal("overflow_chest", Sent("store_purchase_item").GetString("store_type"));
        EngineHost.Step();
        Assert.True(popup.GetComponent<UIElement>().isVisible);
        Assert.True(button.GetComponent<Button>().interactable);
        Assert.Equal("overflow_chest_gold", OverflowChestManager.ItemId);

        Reply("store_purchase_item", "{}");
        var bought = Listen("STORE_PURCHASE_ITEM");
        // With a successful reply, the popup hides, STORE_PURCHASE_ITEM carries the bought item,
        // and the overflow ItemId is cleared to "".
        button.OnClickedGemButton();
        EngineHost.Step();
        Assert.False(popup.GetComponent<UIElement>().isVisible);
        Assert.Equal("overflow_chest_gold", bought.Single().Get<StoreItemModel>(0).id);
        Assert.Equal("", OverflowChestManager.ItemId);

        // Opening with a different chest payload must not raise an exception.
        DoozyHelper.Get.ShowModalWindow("PopupChestSlotsFull", "ChestWood");
        EngineHost.Step();
        EngineHost.Step();
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PopupChestSlotsFullBuyGemsBuysThroughBilling()
    {
        UnityPurchasing.StandInPrices["ga_cashbundle_01"] = "$4.99";
        Listing(Shop);
        var root = EngineHost.NewPrefab("PopupChestSlotsFullBuyGems");
        root.AddComponent<UIElement>();
        root.AddComponent<PurchaseHandlerGems>();
        var popup = root.AddComponent<PopupChestSlotsFullBuyGems>();
        EngineHost.SetField(popup, "popupObserver", root.AddComponent<PopupObserver>());
        EngineHost.SetField(popup, "priceText", Part<Text>(root, "price"));
        EngineHost.RegisterResource("PopupChestSlotsFullBuyGems", root);
        DoozyHelper.Get.ShowModalWindow("PopupChestSlotsFullBuyGems");
        EngineHost.Step();
        popup = UnityEngine.Object.FindObjectOfType<PopupChestSlotsFullBuyGems>();
        Assert.Equal("$4.99", popup.GetComponentInChildren<Text>().text);

        // Without payment, the popup stays visible and no purchase request reaches the server.
        popup.OnClickedBuyGems();
        EngineHost.Run(0.5f);
        Assert.True(popup.GetComponent<UIElement>().isVisible);
        Assert.Null(Sent("store_purchase_item"));

        UnityPurchasing.StandInPaid = true;
        Reply("store_purchase_item", "{}");
        popup.OnClickedBuyGems();
        EngineHost.Run(0.5f);
        // A paid purchase forwards the receipt in the store request, records an analytics
        // transaction for the product, and closes the popup.
        Assert.Contains("StandIn", Sent("store_purchase_item").GetString("receipt"));
        Assert.Equal("ga_cashbundle_01", UnityEngine.Analytics.Analytics.Transactions.Single().productId);
        Assert.False(popup.GetComponent<UIElement>().isVisible);
    }

    [Fact]
    public void SpecialDealShowsAnUnownedDealUntilItEndsAndBuysIt()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        // deal_owned is already purchased and ends in 60 seconds. deal_new is unpurchased and ends
        // in 1.5 seconds, so it is the deal shown.
        Listing(Item("deal_owned", "tapjoy", "USD", 1, 1, now + 60_000), Item("deal_new", "tapjoy", "USD", 2, 0, now + 1_500));
        Prefab("PopupContentUnavailable", typeof(UIElement), typeof(PopupObserver));
        Tapjoy.IsConnected = true;
        var go = new GameObject("deal");
        go.SetActive(false);
        var deal = go.AddComponent<SpecialDealTJPromotion>();
        deal.DealHandler = go.AddComponent<PurchaseHandlerDeals>();
        deal.SpecialDealDisplay = Child(go, "panel");
        deal.TimerScript = Part<ChestTimer>(go, "timer");
        go.SetActive(true);
        EngineHost.Step();
        Assert.True(deal.SpecialDealDisplay.activeSelf);
        // About 1.5 seconds remain, so the timer shows 00:00:00 or 00:00:01.
        Assert.Matches("^00:00:0[01]$", deal.TimerScript.GetComponent<Text>().text);

        var placement = TJPlacement.CreatePlacement("SpecialDeal");
        // Buying the listed new deal sends a specialdeal_purchase analytics event and opens no
        // popup. The owned and unknown ids each open one, which gives two.
        placement.StandInPurchase("deal_new");
        Assert.Equal("specialdeal_purchase", GameServer.Received.Find(r => r.GetString("@class") == ".AnalyticsRequest").GetString("key"));
        Assert.Equal("deal_new", GameServer.Received.Find(r => r.GetString("@class") == ".AnalyticsRequest").GetGSData("data").GetString("productId"));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<PopupObserver>(false));
        placement.StandInPurchase("deal_owned");
        placement.StandInPurchase("deal_unknown");
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<PopupObserver>(false).Length);

        // Past the 1.5-second end, the deal display hides. A listing with only the owned deal
        // keeps it hidden after re-enabling.
        EngineHost.Run(1.7f);
        Assert.False(deal.SpecialDealDisplay.activeSelf);
        Listing(Item("deal_owned", "tapjoy", "USD", 1, 1, now + 60_000));
        go.SetActive(false);
        go.SetActive(true);
        Assert.False(deal.SpecialDealDisplay.activeSelf);
    }

    [Fact]
    public void NotEnoughGemsMovesTheStoreToGems()
    {
        var menu = Menu();
        var confirm = new GameObject("confirm").AddComponent<UIElement>();
        // The popup looks up the confirm-purchase element by this name and hides it.
        confirm.elementName = "Popup/ConfirmPurchase";
        var popup = new GameObject("notEnough").AddComponent<NotEnoughGems>();
        EngineHost.Step();
        popup.onClickedBuyMoreGemsButton();
        Assert.False(confirm.gameObject.activeSelf);
        Assert.Equal(0.4f, menu.scroll.verticalNormalizedPosition);
    }
}
