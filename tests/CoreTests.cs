/*
 * Tests the core framework pieces. These are PopupManager's stack of popups over a shared UiBlock
 * backdrop, UiManager's back history, and ObjectPool reuse of recycled objects. The remaining
 * tests cover the UiBlock fade, the V2Game instance kept across scene loads, MonoNetworkBase
 * listeners that end with their object, JsonRpcManager routing, the MoveSelector limit and the
 * restart scene load. Frames and simulated time are advanced through EngineHost, and notifications
 * are captured with Listen.
 */
using System.Collections.Generic;
using Prirofen.Core;
using Prirofen.Framework;
using Prirofen.JsonRpc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CoreTests : EngineTest
{
    /// <summary>
    /// Keeps the data passed to Open so a test can check what a reopened screen received.
    /// </summary>
    class RecordingUi : UiBase
    {
        public object[] opened;
        public override void Open(params object[] data) { opened = data; }
    }

    class Listening : MonoNetworkBase
    {
        public int heard;
        /// <summary>
        /// The listener is added in Awake, so it exists as soon as the component is added.
        /// </summary>
        protected override void Awake() { AddListener("PING", info => heard++); }
    }

    static PopupManager NewPopupManager()
    {
        // The backdrop prefab's half-transparent black is the colour its fade-in is expected to
        // reach.
        Prefab("core/uiBlock", typeof(UiBlock)).GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
        var manager = new GameObject("popups").AddComponent<PopupManager>();
        // A frame step lets the manager set up its UiBlock child before it is used.
        EngineHost.Step();
        return manager;
    }

    [Fact]
    public void PopupManagerStacksPopupsAboveTheBackdropAndClosesThem()
    {
        Prefab("popups/Shop", typeof(PopupBase));
        // StopBackClose makes Escape leave this popup open.
        Prefab("popups/Sticky", typeof(PopupBase)).GetComponent<PopupBase>().StopBackClose = true;
        var manager = NewPopupManager();
        var opened = Listen("POPUP_OPEN");
        var focused = Listen("POPUP_FOCUS");
        var closed = Listen("POPUP_CLOSE");

        manager.OpenPopup("Shop", 7);
        // The first argument of POPUP_OPEN is the popup instance that was created.
        var shop = (PopupBase)opened[0].Get(0);
        var block = manager.GetComponentInChildren<UiBlock>();
        Assert.Same(shop, focused[0].Get(0));
        Assert.Same(manager.transform, shop.transform.parent);
        // The backdrop sits below the popup among the manager's children, so it is drawn beneath
        // it.
        Assert.True(block.transform.GetSiblingIndex() < shop.transform.GetSiblingIndex());
        Assert.True(manager.IsBlocking);
        EngineHost.Step();
        Assert.True(shop.IsReady());

        manager.OpenPopup("Sticky");
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.Empty(closed);

        manager.ClosePopup("Sticky");
        EngineHost.Step();
        // Unity's bool conversion on an object reports false once it is destroyed, so this checks
        // that the shop still exists.
        Assert.True(shop);
        // Closing the top popup gives focus back to the one underneath.
        Assert.Same(shop, focused[focused.Count - 1].Get(0));

        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.False(shop);
        // closed[1] is the shop because closing Sticky produced closed[0].
        Assert.Same(shop, closed[1].Get(0));
        Assert.False(manager.IsBlocking);

        manager.OpenPopup("Shop");
        manager.OpenPopup("Sticky");
        // Clicking the backdrop is expected to end blocking, even though the sticky popup is on
        // top.
        block.OnClick();
        EngineHost.Step();
        Assert.False(manager.IsBlocking);
    }

    [Fact]
    public void UiManagerKeepsTheBackHistory()
    {
        Prefab("ui/Home", typeof(RecordingUi));
        Prefab("ui/Shop", typeof(RecordingUi));
        Prefab("ui/Login", typeof(RecordingUi)).GetComponent<UiBase>().backBlock = true;
        Prefab("ui/Toast", typeof(RecordingUi)).GetComponent<UiBase>().backIgnore = true;
        var ui = new GameObject("ui").AddComponent<UiManager>();
        var opened = Listen("UI_OPEN");

        ui.OpenUI("Login");
        ui.OpenUI("Home", "tab", 2);
        ui.OpenUI("Shop");
        ui.OpenUI("Toast");
        // Four opens leave a back count of 3.
        Assert.Equal(3, ui.BackCount);
        Assert.Equal("Toast", ui.CurrentUiName);

        // Back is expected to reopen Home with the arguments it was first opened with.
        Assert.True(ui.Back());
        var home = (RecordingUi)ui.GetComponentsInChildren<UiBase>()[^1];
        Assert.Equal(new object[] { "tab", 2 }, home.opened);
        Assert.Equal("Home", opened[^1].Get(0));
        EngineHost.Step();
        // The screen being left is destroyed on the following frame, which leaves one UiBase.
        Assert.Single(ui.GetComponentsInChildren<UiBase>());

        // Escape acts as Back. The test then expects Back to return false on the blocking Login
        // screen.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.Equal("Login", ui.CurrentUiName);
        Assert.False(ui.Back());
    }

    [Fact]
    public void ObjectPoolReusesRecycledObjects()
    {
        Prefab("fx/Spark", typeof(ReusableBase));
        var pool = new GameObject("pool").AddComponent<ObjectPool>();
        var parent = new GameObject("parent").transform;

        var first = pool.Create<ReusableBase>("fx/Spark", parent, new Vector3(1, 2));
        Assert.Same(parent, first.transform.parent);
        Assert.Equal(new Vector3(1, 2), first.transform.localPosition);
        // Half a second passes before recycling. A recycled object is deactivated and moved under
        // the pool.
        EngineHost.Step(0.5f);
        first.Recycle();
        Assert.False(first.gameObject.activeSelf);
        Assert.Same(pool.transform, first.transform.parent);

        var second = pool.Create<ReusableBase>("fx/Spark", null, Vector3.zero);
        Assert.Same(first, second);
        Assert.True(second.gameObject.activeSelf);
        // StartTime records the time of reuse, 0.5, not the time of first creation.
        Assert.Equal(0.5f, second.StartTime);
        // No recycled object is left, so a third Create makes a new one.
        Assert.NotSame(first, pool.Create<ReusableBase>("fx/Spark", null, Vector3.zero));
    }

    [Fact]
    public void UiBlockFadesInToItsEditorColourAndOut()
    {
        var block = NewPopupManager().GetComponentInChildren<UiBlock>();
        var image = block.GetComponent<Image>();
        Assert.False(image.enabled);

        block.Show();
        EngineHost.Step(0.1f);
        Assert.True(image.enabled);
        // 0.1 s into the fade, alpha is between clear and the target of 0.5. After 0.3 s more it
        // equals the editor colour.
        Assert.InRange(image.color.a, 0.01f, 0.49f);
        EngineHost.Run(0.3f);
        Assert.Equal(new Color(0, 0, 0, 0.5f), image.color);

        block.Hide();
        EngineHost.Step(0.1f);
        // During the fade-out the image stays enabled; it is disabled only when the fade ends.
        Assert.True(image.enabled);
        EngineHost.Run(0.3f);
        Assert.False(image.enabled);
    }

    [Fact]
    public void V2GameKeepsTheFirstInstanceAcrossScenes()
    {
        var game = new GameObject("game").AddComponent<V2Game>();
        Assert.Same(game, V2Game.Get);
        // A second V2Game exists until the scene load, after which only the first one is left and
        // stays Get.
        var copy = new GameObject("copy").AddComponent<V2Game>();
        SceneManager.LoadScene("MainMenu");
        EngineHost.Step();
        Assert.False(copy);
        Assert.True(game);
        Assert.Same(game, V2Game.Get);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MonoNetworkBaseListenersStopWithTheObject()
    {
        var listening = new GameObject("net").AddComponent<Listening>();
        // Posting is synchronous: the count rises without a frame step.
        Notification.Post("PING");
        Assert.Equal(1, listening.heard);
        Assert.False(listening.OnSerialize(new UnityEngine.Networking.NetworkWriter(), true));

        // After the object is destroyed and a frame passes, its listener no longer receives PING.
        Object.Destroy(listening.gameObject);
        EngineHost.Step();
        Notification.Post("PING");
        Assert.Equal(1, listening.heard);
    }

    class Payload { public string name; public int count; }

    [Fact]
    public void JsonRpcManagerRoutesByType()
    {
        var rpc = new JsonRpcManager();
        var got = new List<string>();
        rpc.AddHandler<Payload>("item", p => got.Add("first " + p.name));
        // A second handler for the same name takes over, so only "gem3" is recorded. An unknown
        // name is ignored without error.
        rpc.AddHandler<Payload>("item", p => got.Add(p.name + p.count));
        rpc.Invoke("item", "{\"name\":\"gem\",\"count\":3}");
        rpc.Invoke("unknown", "{}");
        Assert.Equal(new[] { "gem3" }, got);
    }

    [Fact]
    public void MoveSelectorMovesOnlyWhileXStaysAboveTwo()
    {
        var selector = new GameObject("selector").AddComponent<MoveSelector>();
        selector.transform.position = new Vector3(5, 1);
        // From x 5, a move of -2 reaches 3. A further -1 would reach 2, which is not above 2, so x
        // stays at 3.
        selector.MoveFriendPanel(-2);
        Assert.Equal(3, selector.transform.position.x);
        selector.MoveFriendPanel(-1);
        Assert.Equal(3, selector.transform.position.x);
    }

    [Fact]
    public void PopupRestartClientLoadsTheLoginScene()
    {
        // The login scene becomes active one frame after RestartClient.
        new GameObject("restart").AddComponent<PopupRestartClient>().RestartClient();
        EngineHost.Step();
        Assert.Equal("SplashLogin", SceneManager.GetActiveScene().name);
    }
}
