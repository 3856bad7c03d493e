/*
 * Tests the bulletin UI pieces built on BulletinModule posts. Card registers a post prefab whose
 * BulletinBox links the id "title" to a BulletinText, and Post builds posts with one title display
 * item, so a box initialised with a post shows that title. The tests check category filtering and
 * refresh in BulletinPanel, the actions run by a button in BulletinBox, and language selection in
 * BulletinText. They also check the three sprite sources of BulletinImage and the timed,
 * one-at-a-time alert windows of BulletinPopupHandler.
 */
using System;
using System.Collections;
using System.Linq;
using DoozyUI;
using GA.Social.Bulletin;
using GA.UI;
using I2.Loc;
using Newtonsoft.Json;
using Prirofen.Gamesparks.Modules.Bulletin;
using Prirofen.Social.Bulletin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BulletinTests : EngineTest
{
    /// <summary>A post card with a BulletinText linked as "title", as the editor wires it.</summary>
    static GameObject Card(string path, params Type[] components)
    {
        GameObject card = Prefab(path, components);
        var box = card.AddComponent<BulletinBox>();
        var title = Child(card, "title").AddComponent<BulletinText>();
        // DisplayItemReference is a non-public nested type, so the link is built and filled
        // through reflection by field name.
        var linkType = typeof(BulletinBox).GetNestedType("DisplayItemReference", System.Reflection.BindingFlags.NonPublic);
        var link = Activator.CreateInstance(linkType);
        EngineHost.SetField(link, "itemId", "title");
        EngineHost.SetField(link, "displayItem", title);
        // A List of the nested type is created through MakeGenericType so that its type matches
        // the private displayItemLinks field.
        var links = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(linkType));
        links.Add(link);
        EngineHost.SetField(box, "displayItemLinks", links);
        return card;
    }

    static BulletinPost Post(string id, int type, string prefab, string category, string title, params PostAction[] actions)
    {
        var post = new BulletinPost(id, type, prefab) { category = category, actions = actions.ToList() };
        // The uiId "title" matches the id in Card's link, so BulletinBox.Init routes this content
        // to the BulletinText.
        post.displayItems = new System.Collections.Generic.List<DisplayItem> { new DisplayItem { uiId = "title", enabled = true, content = title } };
        return post;
    }

    static PostAction Action(string button, string action, string content = "")
    {
        return new PostAction { buttonId = button, action = action, content = content };
    }

    /// <summary>
    /// The card's only Text sits on its title child, so the first Text found holds the title.
    /// </summary>
    static string Title(Component card) { return card.GetComponentInChildren<Text>().text; }

    [Fact]
    public void BulletinPanelShowsTheNewsOfItsCategories()
    {
        Card("UI/Bulletin/news_small");
        new GameObject("bulletin").AddComponent<BulletinModule>();
        // Only n1 should be shown: n2 has another category, n3 names a prefab that does not exist,
        // and a1 has type 1, which the test uses for alerts.
        BulletinModule.AddPost(Post("n1", 0, "news_small", "news", "First"));
        BulletinModule.AddPost(Post("n2", 0, "news_small", "events", "Other category"));
        BulletinModule.AddPost(Post("n3", 0, "news_missing", "news", "No prefab"));
        BulletinModule.AddPost(Post("a1", 1, "news_small", "news", "An alert"));
        var go = new GameObject("panel");
        // The panel stays inactive while content and categories are set, so its activation code
        // runs with them already filled.
        go.SetActive(false);
        var panel = go.AddComponent<BulletinPanel>();
        panel.content = Child(go, "content");
        panel.categories = new System.Collections.Generic.List<string> { "news" };
        go.SetActive(true);
        EngineHost.Step();
        Assert.Equal(new[] { "First" }, panel.content.GetComponentsInChildren<BulletinBox>().Select(Title));

        // The update notification carries the posts as JSON. The panel is expected to rebuild and
        // show only the two new posts.
        Notification.Post("event_bulletin_update", JsonConvert.SerializeObject(new
        {
            posts = new[] { Post("n4", 0, "news_small", "news", "Fresh"), Post("n5", 0, "news_small", "news", "Fresher") },
        }));
        EngineHost.Step();
        Assert.Equal(new[] { "Fresh", "Fresher" }, panel.content.GetComponentsInChildren<BulletinBox>().Select(Title));

        // Destroying the panel is expected to clear BulletinModule.updateCallback.
        UnityEngine.Object.Destroy(go);
        EngineHost.Step();
        Assert.Null(BulletinModule.updateCallback);
    }

    [Fact]
    public void BulletinBoxRunsTheActionsOfAButton()
    {
        Card("UI/Bulletin/news_small");
        // The popup prefab carries a PopupObserver so the openpopup action's content can be
        // captured.
        Prefab("promo_window", typeof(UIElement), typeof(PopupObserver));
        // Several actions can share one buttonId: "go" has three, "claim" has two, and a click
        // runs every action of that button.
        var post = Post("p1", 0, "news_small", "news", "Deal",
            Action("go", "changescreen", "screen_store"),
            Action("go", "openpopup", "{\"prefabName\":\"promo_window\",\"content\":\"deal42\"}"),
            Action("go", "url", "https://example.org/deal"),
            Action("claim", "claimreward"),
            Action("claim", "spin_wheel"),
            Action("none", "nothing"),
            Action("del", "delete"));
        BulletinModule.AddPost(post);
        var box = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Bulletin/news_small")).GetComponent<BulletinBox>();
        box.Init(post);
        Assert.Equal("Deal", Title(box));

        box.ButtonClicked("go");
        object payload = null;
        // The observer callback is set after the click but before the step, so the popup is opened
        // during the next frame.
        UnityEngine.Object.FindObjectOfType<PopupObserver>().onOpenEvent = p => payload = p;
        EngineHost.Step();
        Assert.Equal("screen_store", UIManager.GameEvents.Single());
        // The openpopup action parses its JSON content: prefabName picks the prefab and content is
        // handed to the observer.
        Assert.Equal("deal42", payload);
        Assert.Equal("https://example.org/deal", EngineHost.OpenedUrls.Single());

        box.ButtonClicked("none");
        // An unknown action sends nothing to the server.
        Assert.Empty(GameServer.Received);
        var flows = Listen("currency_flow");
        Reply("bulletin_actionhandler", "{}");
        // Each claim action sends a bulletin_actionhandler request with the action, post id and
        // button id. The click also hides the post and posts currency_flow with the post id and
        // 0.0.
        box.ButtonClicked("claim");
        Assert.Equal(new[] { "claimreward", "spin_wheel" }, GameServer.Received.Select(r => r.GetString("action")));
        Assert.Equal("p1", GameServer.Received[0].GetString("post_id"));
        Assert.Equal("claim", GameServer.Received[0].GetString("button_id"));
        Assert.True(post.hide);
        Assert.Equal(new object[] { "p1", 0.0 }, new[] { flows[0].Get(0), flows[0].Get(1) });
        // The post is removed from the module's list only on the following frame, not during the
        // click.
        Assert.Contains(post, BulletinModule.Posts);
        EngineHost.Step();
        Assert.DoesNotContain(post, BulletinModule.Posts);

        BulletinModule.AddPost(post);
        // A delete action removes the post at once and reports it to the server as the last
        // request.
        box.ButtonClicked("del");
        Assert.DoesNotContain(post, BulletinModule.Posts);
        Assert.Equal("delete", GameServer.Received[^1].GetString("action"));
    }

    [Fact]
    public void BulletinTextTranslatesByLanguage()
    {
        var text = new GameObject("text").AddComponent<BulletinText>();
        string Show(string content)
        {
            text.SetItem(new DisplayItem { content = content });
            return text.GetComponent<Text>().text;
        }
        try
        {
            LocalizationManager.CurrentLanguageCode = "de";
            // With a locKey present, the test expects the key's localised text, not the content's
            // "de" entry.
            Assert.Equal("Invite to battle", Show("{\"locKey\":\"friends/invite_to_battle\",\"de\":\"Einladen\"}"));
            Assert.Equal("Hallo", Show("{\"de\":\"Hallo\",\"en\":\"Hello\"}"));
            LocalizationManager.CurrentLanguageCode = "fr";
            // When the language has no entry, the test expects the English text.
            Assert.Equal("Hello", Show("{\"de\":\"Hallo\",\"en\":\"Hello\"}"));
            // Content that is not JSON is shown as it is, unless it is a term key, which is
            // translated as the next line expects.
            Assert.Equal("Battle today!", Show("Battle today!"));
            Assert.Equal("Out of range", Show("friends/mmr_range"));
        }
        finally
        {
            // The language is a global setting, so it is reset to English even if an assertion
            // fails.
            LocalizationManager.CurrentLanguageCode = "en";
        }
    }

    [Fact]
    public void BulletinImageShowsADownloadAnIconOrAResource()
    {
        // Registers an icon named chest_gold for the icon lookup tested below.
        Icons("chest_gold");
        var banner = new Sprite { name = "banner" };
        EngineHost.RegisterResource("UI/Bulletin/banner", banner);
        var image = new GameObject("image").AddComponent<BulletinImage>();
        image.resourceLocation = "UI/Bulletin";
        Sprite Shown() { return image.GetComponent<Image>().sprite; }

        using (var server = new PictureServer())
        {
            image.SetItem(new DisplayItem { enabled = true, content = server.Url + "promo.png" });
            // A URL is downloaded asynchronously, so frames run until a sprite appears. It must
            // match the served picture byte for byte.
            RunUntil(() => Shown() != null);
            Assert.Equal(server.Picture, Shown().texture.EncodeToPNG());
        }
        // A name that matches an icon is shown straight away, without waiting for a frame.
        image.SetItem(new DisplayItem { enabled = true, content = "chest_gold" });
        Assert.Equal("chest_gold", Shown().name);
        // Other names load from resourceLocation, here UI/Bulletin/banner. A disabled item still
        // gets its sprite, but its object is deactivated.
        image.SetItem(new DisplayItem { enabled = false, content = "banner" });
        Assert.Same(banner, Shown());
        Assert.False(image.gameObject.activeSelf);
    }

    [Fact]
    public void BulletinPopupHandlerOpensAlertsOneAtATime()
    {
        Card("alert_window", typeof(UIElement), typeof(PopupObserver));
        // The first alert waits one second and later ones wait half a second.
        GameManager.Get.globalSettings.popupHandler.startDelay = 1;
        GameManager.Get.globalSettings.popupHandler.iterateDelay = 0.5f;
        // a0 is already hidden and n1 has type 0, so a1 is the only alert expected to open.
        var hidden = Post("a0", 1, "alert_window", "alerts", "Seen");
        hidden.hide = true;
        BulletinModule.AddPost(Post("n1", 0, "alert_window", "news", "News"));
        BulletinModule.AddPost(hidden);
        var alert = Post("a1", 1, "alert_window", "alerts", "Season ends", Action("ok", "confirm"));
        BulletinModule.AddPost(alert);
        new GameObject("handler").AddComponent<BulletinPopupHandler>();

        // At 0.9 s the start delay has not passed, so no window exists yet.
        EngineHost.Run(0.9f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<BulletinBox>(false));
        EngineHost.Run(2f);
        var window = UnityEngine.Object.FindObjectsOfType<BulletinBox>(false).Single();
        Assert.Equal("Season ends", Title(window));

        window.ButtonClicked("ok");
        // The window is hidden by hand. The alert is expected to be marked hidden, and no further
        // windows should open.
        window.GetComponent<UIElement>().Hide();
        EngineHost.Run(2f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<BulletinBox>(false));
        Assert.True(alert.hide);
    }
}
