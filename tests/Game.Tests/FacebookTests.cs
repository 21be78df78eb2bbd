/*
 * Tests the title screens and the social layer against the SDK's test hooks. The cases cover which
 * page UIScreens opens based on the new-player key, the force-new-player reset, logging in to fill
 * the leaderboard and avatars, graph errors, the SDK example menus, and the game-over analytics
 * event. BuildUi wires the components in a fixed order inside EngineHost.Build. Graph and Avatar
 * write files into the test data folder: the graph answer and the avatar images behind the file
 * URL. Downloads finish on a background task, so StepUntil keeps running frames until a condition
 * holds. Dispose resets the mobile flag and the shared log between tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Facebook.Unity;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using FbMenu = Facebook.Unity.Example.MenuBase;

public class FacebookTests : EngineTest
{
    /// <summary>
    /// Graph stores its answer in the JSON file under this query string as the key.
    /// </summary>
    const string ScoresQuery = "/app/scores?fields=score,user.limit(30)";

    /// <summary>
    /// Handles that the tests read after BuildUi has wired the scene.
    /// </summary>
    class Ui
    {
        public UIScreens Screens;
        public PageChanger Pages;
        public GameObject CreateLicense, MainMenu;
        public CurrencySystem Currency;
        public FacebookManager Facebook;
        public CompetitionLogic Competition;
        public FacebookFriendManager Friends;
        public Transform Rows;
    }

    public override void Dispose()
    {
        // IsMobile and LogView.Lines are static, so they are reset here to keep one test's values
        // out of the next.
        Constants.IsMobile = false;
        LogView.Lines.Clear();
        base.Dispose();
    }

    // The title scene: the currency and the page changer (configured to start on `configuredPage`)
    // come before UIScreens; avatars are read from the test folder.
    Ui BuildUi(bool forceNewPlayer = false, string configuredPage = null)
    {
        Ui ui = new Ui();
        // The leaderboard fills its rows from this Text prefab, and Rows reads their text back.
        GameObject rowPrefab = new GameObject("Row");
        rowPrefab.AddComponent<Text>();
        EngineHost.MakePrefab(rowPrefab);
        EngineHost.Build(() =>
        {
            GameObject root = new GameObject("UI");
            ui.Currency = root.AddComponent<CurrencySystem>();
            GameObject pages = new GameObject("Pages");
            pages.AddComponent<RectTransform>();
            ui.CreateLicense = Page("Create License", pages);
            ui.MainMenu = Page("Main Menu", pages);
            pages.AddComponent<PageSelector>().pageList = new[]
            {
                new PageToPrefab { page = "Create License", prefab = ui.CreateLicense },
                new PageToPrefab { page = "Main Menu", prefab = ui.MainMenu },
            };
            ui.Pages = pages.AddComponent<PageChanger>();
            // Each page test configures the page it does not expect, so the asserted start page
            // shows that UIScreens overrides this setting.
            ui.Pages.startingPage = configuredPage;
            ui.Facebook = root.AddComponent<FacebookManager>();
            ui.Competition = root.AddComponent<CompetitionLogic>();
            // The {0} placeholder in the format gives a path to a PNG in the data folder, where
            // Avatar writes files named after user ids.
            ui.Competition.avatarURLFormat = "file://" + Path.Combine(dataPath, "{0}.png");
            ui.Friends = root.AddComponent<FacebookFriendManager>();
            UILeaderboard board = root.AddComponent<UILeaderboard>();
            board.friendManager = ui.Friends;
            board.rowPrefab = rowPrefab.GetComponent<Text>();
            ui.Rows = new GameObject("Rows").transform;
            board.rowParent = ui.Rows;
            ui.Screens = root.AddComponent<UIScreens>();
            ui.Screens.ForceNewPlayerMode = forceNewPlayer;
            ui.Screens.pageChanger = ui.Pages;
            ui.Screens.facebook = ui.Facebook;
            ui.Screens.competitionLogic = ui.Competition;
            ui.Screens.friendManager = ui.Friends;
            ui.Screens.currency = ui.Currency;
            ui.Screens.uiLeaderboard = board;
            ui.Screens.achievementsControl = root.AddComponent<AchievementsControl>();
        });
        return ui;
    }

    static GameObject Page(string name, GameObject parent)
    {
        GameObject page = new GameObject(name);
        page.AddComponent<RectTransform>();
        page.transform.SetParent(parent.transform, false);
        return page;
    }

    // The graph answers the scores query with `answer`.
    void Graph(string answer)
    {
        FB.GraphDataPath = Path.Combine(dataPath, "graph.json");
        // The file holds one JSON object whose only key is ScoresQuery, and whose value is the
        // given answer, for example a data array of Score entries.
        File.WriteAllText(FB.GraphDataPath, "{\"" + ScoresQuery + "\":" + answer + "}");
    }

    static string Score(string id, string name, int score)
    {
        // Builds one score entry in the form {"score":100,"user":{"id":"1","name":"..."}}.
        return "{\"score\":" + score + ",\"user\":{\"id\":\"" + id + "\",\"name\":\"" + name + "\"}}";
    }

    // A PNG header of the given size, enough for Texture2D.LoadImage.
    void Avatar(string id, int size)
    {
        // The size goes into two bytes of the 24-byte header; the login test expects each loaded
        // avatar's width to equal it, 16 or 32.
        byte[] png = new byte[24];
        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }.CopyTo(png, 0);
        png[19] = (byte)size;
        png[23] = (byte)size;
        File.WriteAllBytes(Path.Combine(dataPath, id + ".png"), png);
    }

    static string[] Rows(Ui ui)
    {
        // Returns the texts of the leaderboard rows in hierarchy order.
        return ui.Rows.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
    }

    // Frames until the condition holds (downloads finish on a background task) or two seconds pass.
    static void StepUntil(Func<bool> done)
    {
        // At most 200 rounds of one frame plus a 10 ms sleep, so about two seconds; it never fails
        // by itself, and the caller asserts afterwards.
        for (int i = 0; i < 200 && !done(); i++)
        {
            EngineHost.Step();
            Thread.Sleep(10);
        }
    }

    [Theory]
    [InlineData(false, "Create License", "Main Menu")]
    [InlineData(true, "Main Menu", "Create License")]
    public void StartPageFollowsTheNewPlayerKey(bool returning, string expected, string other)
    {
        if (returning)
        {
            // A returning player has the new-player key set to 1; the other case leaves it unset.
            PlayerPrefs.SetInt(UIScreens.NewPlayerKey, 1);
        }
        Ui ui = BuildUi(configuredPage: other);
        EngineHost.Step();

        Assert.Equal(expected, ui.Pages.startingPage);
        // Only the expected page is active, and the other is hidden.
        Assert.Equal(expected == "Create License", ui.CreateLicense.activeSelf);
        Assert.Equal(expected == "Main Menu", ui.MainMenu.activeSelf);
    }

    [Fact]
    public void ForceNewPlayerModeWipesThePrefsAndGivesCredits()
    {
        // Force mode must delete both of these keys, even though the configured page would lead to
        // the main menu.
        PlayerPrefs.SetInt(UIScreens.NewPlayerKey, 1);
        PlayerPrefs.SetInt("last_ach_type", 2);
        Ui ui = BuildUi(forceNewPlayer: true, configuredPage: "Main Menu");
        EngineHost.Step();

        Assert.True(ui.CreateLicense.activeSelf);
        Assert.False(ui.MainMenu.activeSelf);
        Assert.False(PlayerPrefs.HasKey(UIScreens.NewPlayerKey));
        Assert.False(PlayerPrefs.HasKey("last_ach_type"));
        // Force mode also grants 1000 credits.
        Assert.Equal(1000, ui.Currency.credits);
    }

    [Fact]
    public void LoginFillsTheLeaderboardWithFriendsAndAvatars()
    {
        // The scores come unordered: 100, 300, 200. The rows must be sorted high to low and
        // numbered, while the friend list keeps the graph's order.
        Graph("{\"data\":[" + Score("1", "Ann", 100) + "," + Score("2", "Bob", 300) + "," + Score("3", "Cy", 200) + "]}");
        Avatar("1", 16);
        Avatar("2", 32);
        // Login succeeds only with AllowLogin set; the no-login test leaves it off.
        FB.AllowLogin = true;
        Ui ui = BuildUi();
        // Two frames let the components start before the login.
        EngineHost.Step(2);
        ui.Facebook.Login();
        StepUntil(() => Rows(ui).Length > 0);

        Assert.Equal(new[] { "1. Bob - 300", "2. Cy - 200", "3. Ann - 100" }, Rows(ui));
        FacebookFriend[] friends = ui.Friends.friends.ToArray();
        Assert.Equal(new[] { "Ann", "Bob", "Cy" }, friends.Select(f => f.name));
        Assert.Equal(16, friends[0].pic.width);
        Assert.Equal(32, friends[1].pic.width);
        // No image file was written for id 3, so that friend has no picture.
        Assert.Null(friends[2].pic);
    }

    [Fact]
    public void ASecondFetchReplacesFriendsAndRows()
    {
        Graph("{\"data\":[" + Score("1", "Ann", 100) + "," + Score("2", "Bob", 300) + "]}");
        FB.AllowLogin = true;
        Ui ui = BuildUi();
        EngineHost.Step(2);
        ui.Facebook.Login();
        StepUntil(() => Rows(ui).Length > 0);
        // The second answer changes one score. After the second login, the rows and friends are
        // replaced rather than appended: two of each, with the new leader on top.
        Graph("{\"data\":[" + Score("1", "Ann", 500) + "," + Score("2", "Bob", 300) + "]}");
        ui.Facebook.Login();
        StepUntil(() => Rows(ui).FirstOrDefault() == "1. Ann - 500");

        Assert.Equal(new[] { "1. Ann - 500", "2. Bob - 300" }, Rows(ui));
        Assert.Equal(2, ui.Friends.friends.Count);
    }

    [Fact]
    public void NoFriendsAreFetchedWithoutALogin()
    {
        Graph("{\"data\":[" + Score("1", "Ann", 100) + "]}");
        Ui ui = BuildUi();
        EngineHost.Step(2);
        ui.Facebook.Login();
        // The condition never holds, so all two seconds run and any late fetch would show up.
        StepUntil(() => false);

        Assert.False(ui.Facebook.IsLoggedIn());
        Assert.Empty(ui.Friends.friends);
        Assert.Empty(Rows(ui));
    }

    [Fact]
    public void AGraphErrorReachesOnFBError()
    {
        Graph("{\"error\":{\"message\":\"Invalid OAuth access token\"}}");
        FB.AllowLogin = true;
        Ui ui = BuildUi();
        string error = null;
        // The handler is attached before the login, so the graph error's message reaches it.
        ui.Competition.OnFBError += e => error = e;
        EngineHost.Step(2);
        ui.Facebook.Login();
        StepUntil(() => error != null);

        Assert.Contains("Invalid OAuth access token", error);
        Assert.Empty(ui.Friends.friends);
        Assert.Empty(Rows(ui));
    }

    // One of the SDK example menus (internal classes) on its own object.
    static FbMenu Menu(string name)
    {
        FbMenu menu = null;
        EngineHost.Build(() =>
        {
            // The example menus are internal, so the type is found by name in the SDK assembly and
            // added through the Type overload of AddComponent.
            Type type = typeof(FbMenu).Assembly.GetType("Facebook.Unity.Example." + name);
            menu = (FbMenu)new GameObject(name).AddComponent(type);
        });
        EngineHost.Step();
        return menu;
    }

    // A mouse click in the middle of the menu's `row`th button (rows 40 px high, 5 px apart, from the top).
    static void Click(int row)
    {
        // Mouse y counts up from the bottom of the screen, so the button's offset from the top is
        // subtracted from the height. For example, row 1 is 25 + 45 = 70 pixels below the top.
        Vector3 at = new Vector3(150, Screen.height - (25 + row * 45), 0);
        EngineHost.SetMouse(at, true);
        EngineHost.Step();
        EngineHost.SetMouse(at, false);
        // Two frames after the release let the GUI handle the click.
        EngineHost.Step(2);
    }

    static string Status(FbMenu menu)
    {
        // Status is a non-public instance property on ConsoleBase, so it is read through
        // reflection.
        PropertyInfo status = typeof(ConsoleBase).GetProperty("Status", BindingFlags.Instance | BindingFlags.NonPublic);
        return (string)status.GetValue(menu);
    }

    [Fact]
    public void ExampleMenuButtonsCallTheSdkAndShowTheResult()
    {
        FB.AllowLogin = true;
        FB.Init();
        FB.LogInWithReadPermissions();
        // The SDK is initialised and logged in, and the mobile flag is set, before the menus are
        // made.
        Constants.IsMobile = true;

        FbMenu token = Menu("AccessTokenMenu");
        Click(0);
        Assert.Equal("Success - Check log for details", Status(token));
        Assert.Equal("Success Response:\n{\"refreshed\":true}", LogView.Lines.Last());
        // Each menu is destroyed before the next is made, so only one menu's buttons are under the
        // clicked point.
        UnityEngine.Object.Destroy(token.gameObject);

        FbMenu events = Menu("AppEvents");
        Click(0);
        Assert.Equal("Logged FB.AppEvent", Status(events));
        // Exactly one event must be logged by the click.
        FB.LoggedAppEvent logged = Assert.Single(FB.LoggedEvents);
        Assert.Equal("fb_mobile_achievement_unlocked", logged.Name);
        Assert.Null(logged.ValueToSum);
        Assert.Equal("Clicked 'Log AppEvent' button", logged.Parameters["fb_description"]);
        Assert.Equal("You may see results showing up at https://www.facebook.com/analytics/0", LogView.Lines.Last());
        UnityEngine.Object.Destroy(events.gameObject);

        // The log is cleared so that the two AppLinks clicks leave exactly two lines.
        LogView.Lines.Clear();
        FbMenu links = Menu("AppLinks");
        Click(0);
        Click(1);
        Assert.Equal("Success - Check log for details", Status(links));
        Assert.Equal(new[] { "Success Response:\n{\"url\":\"\"}", "Success Response:\n{\"url\":\"\"}" }, LogView.Lines);
    }

    [Fact]
    public void ExampleMenusShowErrorsAndHideMobileButtons()
    {
        FbMenu links = Menu("AppLinks");
        // With IsMobile left false, a click on row 1 changes nothing: the status stays null and
        // nothing is logged.
        Click(1);
        Assert.Null(Status(links));
        Assert.Empty(LogView.Lines);
        UnityEngine.Object.Destroy(links.gameObject);

        FbMenu token = Menu("AccessTokenMenu");
        // Without a login, refreshing the access token fails, and the error text is logged.
        Click(0);
        Assert.Equal("Error - Check log for details", Status(token));
        Assert.Equal("Error Response:\nNo current access token", LogView.Lines.Last());
    }

    [Fact]
    public void GameOverStatsAreLoggedAsAnAppEvent()
    {
        GameplayAnalytics analytics = new GameObject("Analytics").AddComponent<GameplayAnalytics>();
        // The call logs one game_over event. The total travelled is used as the value to sum, and
        // every argument appears as a parameter.
        analytics.SendGameOverStats("World2", 1234, "Block7", 500, 12);

        FB.LoggedAppEvent logged = Assert.Single(FB.LoggedEvents);
        Assert.Equal("game_over", logged.Name);
        Assert.Equal(1234f, logged.ValueToSum);
        Assert.Equal("World2", logged.Parameters["fb_level"]);
        Assert.Equal("Block7", logged.Parameters["fb_content_id"]);
        Assert.Equal(1234, logged.Parameters["total_traveled"]);
        Assert.Equal(500, logged.Parameters["track_distance"]);
        Assert.Equal(12, logged.Parameters["speed"]);
    }
}
