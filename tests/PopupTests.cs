/*
 * Exercises several popups and two modules by posting events or calling button handlers, stepping
 * frames, and checking shown texts, active objects, stored data and the active scene. Notice
 * builds a side-notification payload with a chosen title and priority, and Shown lists the titles
 * the UI manager has displayed. Window builds a popup with its observer and Title, Body and
 * Category texts, lets a frame run, then opens it with a payload. TextOf reads one of those texts
 * by child name.
 */
using System.Collections.Generic;
using System.Linq;
using DoozyUI;
using GA;
using GA.Modules.Mount;
using GA.Modules.SideNotification;
using GA.Social;
using GA.UI;
using GA.UI.Popups;
using Prirofen.Gamesparks.Modules.Inventory;
using UnityEngine;
using UnityEngine.iOS;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PopupTests : EngineTest
{
    /// <summary>
    /// Every notice is queued, uses icon chest_gold and has a 3 s lifetime; only title and priority
    /// vary.
    /// </summary>
    static string Notice(string title, string priority)
    {
        return "{\"prefab\":\"side\",\"icon\":\"chest_gold\",\"title\":\"" + title + "\",\"body\":\"b\",\"que\":true,\"highPriority\":\"" + priority + "\",\"lifeTime\":3}";
    }

    static IEnumerable<string> Shown() { return UIManager.Notifications.Select(n => n.title); }

    /// <summary>
    /// Low priority is allowed only in MainMenu and high priority in MainMenu and Battle. Notices
    /// posted in another scene stay unshown; once MainMenu loads, high1 is shown before low1.
    /// </summary>
    [Fact]
    public void NotificationModuleShowsNoticesByPriorityAndScene()
    {
        Icons("chest_gold");
        var go = new GameObject("notifications");
        // The module is kept across scene loads and stays inactive until its scene lists are set.
        Object.DontDestroyOnLoad(go);
        go.SetActive(false);
        var module = go.AddComponent<NotificationModule>();
        module.lowPriorityScenes = new List<string> { "MainMenu" };
        module.highPriorityScenes = new List<string> { "MainMenu", "Battle" };
        go.SetActive(true);
        EngineHost.Step();

        Notification.Post(NotificationModule.EVENT_ID, Notice("low1", "LOW"));
        Notification.Post(NotificationModule.EVENT_ID, Notice("high1", "HIGH"));
        EngineHost.Run(3f);
        Assert.Empty(Shown());

        SceneManager.LoadScene("MainMenu");
        EngineHost.Step();
        EngineHost.Step();
        Assert.Equal(new[] { "high1", "low1" }, Shown());
        Assert.Equal("chest_gold", UIManager.Notifications[0].icon.name);
        Assert.Equal(3f, UIManager.Notifications[0].lifetime);

        // low2 and low3 queue behind each other. high2, posted 3 s later, is shown at once after
        // low2, and low3 only appears after 1.5 s more.
        Notification.Post(NotificationModule.EVENT_ID, Notice("low2", "LOW"));
        Notification.Post(NotificationModule.EVENT_ID, Notice("low3", "LOW"));
        EngineHost.Run(3f);
        Notification.Post(NotificationModule.EVENT_ID, Notice("high2", "HIGH"));
        Assert.Equal(new[] { "high1", "low1", "low2", "high2" }, Shown());
        EngineHost.Run(1.5f);
        Assert.Equal("low3", Shown().Last());
    }

    [Fact]
    public void MountModuleStoresMountUpdatesAndScalesStats()
    {
        // Mount 3 has 100 hp and a level factor of 1.1, the inputs behind the 121 expected below.
        MetaCloud.Load(Json("{'mounts':[{'id':3,'hp':100}],'mountModule':{'levelFactor':1.1}}"));
        PlayerCloud.Load(Json("{'inventory':{'items':[{'id':'potion','type':0,'equippedTo':'Mount3'},{'id':'saddle','type':1,'equippedTo':'Mount3'},{'id':'horn','type':0,'equippedTo':'Mount4'}]}}"));
        new GameObject("mounts").AddComponent<MountModule>();
        var updates = Listen("UPDATE_ITEM");
        EngineHost.Step();

        // The update is expected to store xp 40 on mount 3 and post UPDATE_ITEM with that same
        // object.
        Notification.Post("data_update_infoandlevelinfo", "{\"mountData\":{\"id\":\"3\",\"level\":2,\"xp\":40},\"mountLevelData\":{\"id\":\"3\",\"level\":2}}");
        var mount = PlayerCloud.GetMountItem("3");
        Assert.Equal(40, mount.xp);
        Assert.Same(mount, updates.Single().Get<MountItem>(0));

        // 100 × 1.1² = 121 at level 2, and level 0 keeps 100. The per-level growth is 100 × 0.1 =
        // 10.
        Assert.Equal(121, MountModule.compoundScaling(100, 1.1, 2), 6);
        Assert.Equal(100, MountModule.compoundScaling(100, 1.1, 0));
        Assert.Equal(10, MountModule.mountStatLevelGrowth(100, 1.1), 6);
        Assert.Equal(121, MountModule.LevelUpMountMaxHP(2, 3));
        // Without a type list only type 0 items on Mount3 are expected; with types 0 and 1 the
        // saddle is added. The horn on Mount4 never appears.
        Assert.Equal(new[] { "potion" }, MountModule.GetMountEquipedItems(3).Select(i => i.id));
        Assert.Equal(new[] { "potion", "saddle" }, MountModule.GetMountEquipedItems(3, new[] { 0, 1 }).Select(i => i.id));
    }

    [Fact]
    public void PopupNetWaitCountsDataErrorsAndRestartsTheClient()
    {
        // With a 1 s lifetime each wait popup times out within the 1.5 s run. Two errors reach the
        // maximum.
        GameManager.Get.globalSettings.netWaitLifeTime = 1;
        GameManager.Get.globalSettings.maxDataErrorCount = 2;
        GSGANet.DataRetreivalErrors = 0;
        var wait = Prefab("PopupNetWait", typeof(UIElement), typeof(PopupObserver));
        Child(wait, "spinner").AddComponent<PopupNetWait>();
        Prefab("PopupRestartClient", typeof(UIElement), typeof(PopupObserver), typeof(PopupRestartClient));

        DoozyHelper.Get.ShowModalWindow("PopupNetWait");
        EngineHost.Run(1.5f);
        // The first timeout counts one error, closes the wait popup and leaves no blocker open.
        Assert.Equal(1, GSGANet.DataRetreivalErrors);
        Assert.Empty(Object.FindObjectsOfType<PopupNetWait>(true));
        Assert.Empty(UIDoozyBlockerController.Get.openedList);

        var manager = GameManager.Get;
        DoozyHelper.Get.ShowModalWindow("PopupNetWait");
        EngineHost.Run(1.5f);
        // The second timeout reaches the maximum; the manager is expected to be destroyed, which
        // Unity's bool conversion reads as false, and the restart popup shown.
        Assert.Equal(2, GSGANet.DataRetreivalErrors);
        Assert.False(manager);
        Assert.NotNull(Object.FindObjectOfType<PopupRestartClient>());
    }

    [Fact]
    public void ConnectionPopupCloseShowsHidesAndLeavesToTheMenu()
    {
        // The popup finds the element by the name "Popup/DisconnectClose", so Open and Close
        // toggle its active state.
        var element = new GameObject("disconnect").AddComponent<UIElement>();
        element.elementName = "Popup/DisconnectClose";
        element.gameObject.SetActive(false);
        var popup = new GameObject("popup").AddComponent<ConnectionPopupClose>();
        popup.Open();
        Assert.True(element.gameObject.activeSelf);
        popup.Close();
        Assert.False(element.gameObject.activeSelf);
        popup.OnClose();
        EngineHost.Step();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EnableNotificationsPopUpTurnsNotificationsOnOrOff()
    {
        var popup = new GameObject("notify").AddComponent<EnableNotificationsPopUp>();
        popup.element = popup.gameObject.AddComponent<UIElement>();
        int retries = 0;
        GameManager.Get.tryAgainCallback = () => retries++;

        // Enabling is expected to turn notifications on, run the try-again callback once, register
        // notification types and hide the popup. Closing turns them off without another callback.
        popup.onClickedEnableNotificationsButton();
        Assert.True(LocalNotificationManager.IsEnabled);
        Assert.Equal(1, retries);
        Assert.NotEqual(NotificationType.None, NotificationServices.enabledNotificationTypes);
        Assert.False(popup.gameObject.activeSelf);

        popup.onClickedCloseNotificationPopUpButton();
        Assert.False(LocalNotificationManager.IsEnabled);
        Assert.Equal(1, retries);
    }

    /// <summary>A window with the observer, opened with the payload once its scripts started.</summary>
    static T Window<T>(object payload) where T : Component
    {
        var go = new GameObject("window");
        go.AddComponent<UIElement>();
        var observer = go.AddComponent<PopupObserver>();
        var window = go.AddComponent<T>();
        EngineHost.SetField(window, "popup", observer);
        // Each named text becomes a child of the same name, so TextOf can find it.
        foreach (var name in new[] { "Title", "Body", "Category" }) EngineHost.SetField(window, name, Part<Text>(go, name));
        EngineHost.Step();
        observer.Open(payload);
        EngineHost.Step();
        return window;
    }

    /// <summary>
    /// Single throws unless exactly one child text has the name.
    /// </summary>
    static string TextOf(Component window, string name) { return window.GetComponentsInChildren<Text>().Single(t => t.name == name).text; }

    /// <summary>
    /// Keys are translated on each Open, so changing titleKey between opens changes the title.
    /// </summary>
    [Fact]
    public void NotEnoughPopupTranslatesItsKeysOnEveryOpen()
    {
        var go = new GameObject("window");
        go.AddComponent<UIElement>();
        var popup = go.AddComponent<NotEnoughPopup>();
        popup.popup = go.AddComponent<PopupObserver>();
        popup.Title = Part<Text>(go, "Title");
        popup.Body = Part<Text>(go, "Body");
        popup.titleKey = "friends/mmr_range";
        popup.bodyKey = "friends/friend_answer_busy";
        EngineHost.Step();
        popup.popup.Open(null);
        EngineHost.Step();
        Assert.Equal("Out of range", popup.Title.text);
        Assert.Equal("Your friend is busy right now.", popup.Body.text);
        popup.titleKey = "ranking/end_text";
        popup.popup.Open(null);
        EngineHost.Step();
        Assert.Equal("League ended", popup.Title.text);
    }

    [Fact]
    public void PopupTooltipShowsTheMountsAbility()
    {
        // The payload can be the bundle itself or its JSON. The expected texts here are the key
        // paths themselves.
        var tooltip = Window<PopupTooltip>(new PopupTooltip.TooltipBundle("Mount3", "attack"));
        Assert.Equal("beasts/Mount3_attack_name", TextOf(tooltip, "Title"));
        Assert.Equal("beasts/Mount3_attack", TextOf(tooltip, "Body"));
        Assert.Equal("beasts/ui_collection_attack_ability", TextOf(tooltip, "Category"));
        tooltip = Window<PopupTooltip>(JsonUtility.ToJson(new PopupTooltip.TooltipBundle("Mount5", "defend")));
        Assert.Equal("beasts/Mount5_defend", TextOf(tooltip, "Body"));
    }

    [Fact]
    public void PopupNoAdsAvailableShowsItsMessage()
    {
        var go = new GameObject("noAds");
        go.AddComponent<UIElement>();
        var observer = go.AddComponent<PopupObserver>();
        var popup = go.AddComponent<PopupNoAdsAvailable>();
        popup.adText = go.AddComponent<Text>();
        EngineHost.Step();
        // The string payload is a key whose translation fills adText.
        observer.Open("friends/mmr_range");
        EngineHost.Step();
        Assert.Equal("Out of range", popup.adText.text);
    }

    [Fact]
    public void PopupTryAgainCallbackRunsTheCallback()
    {
        var popup = new GameObject("again").AddComponent<PopupTryAgainCallback>();
        // TryAgain is called once before any callback is set; the counter only counts the second
        // call.
        popup.TryAgain();
        int retries = 0;
        GameManager.Get.tryAgainCallback = () => retries++;
        popup.TryAgain();
        Assert.Equal(1, retries);
    }

    [Fact]
    public void QuitConfirmBacksOutAndReturnsToTheMenu()
    {
        var quit = new GameObject("quit").AddComponent<QuitConfirm>();
        quit.element = quit.gameObject.AddComponent<UIElement>();
        quit.element.disableWhenHidden = false;
        // Resume hides the element. A later unpause leaves the scene at Main.
        quit.onClickedResumeButton();
        Assert.False(quit.element.isVisible);
        EngineHost.SendApplicationPause(false);
        EngineHost.Step();
        Assert.Equal("Main", SceneManager.GetActiveScene().name);

        // After Quit, the Android call moving the task to the back is recorded. A pause/unpause
        // pair then lands on Scene/MainMenu.
        quit.onClickedQuitButton();
        Assert.Contains("currentActivity.moveTaskToBack(True)", AndroidJavaObject.StandInCalls);
        EngineHost.SendApplicationPause(true);
        EngineHost.SendApplicationPause(false);
        EngineHost.Step();
        Assert.Equal("Scene/MainMenu", SceneManager.GetActiveScene().name);
    }
}
