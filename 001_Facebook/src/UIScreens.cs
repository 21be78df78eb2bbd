/*
 * Sets up the menu at startup and fills the friends leaderboard. Start picks the first page from
 * whether NewPlayerKey is saved, initialises Facebook and subscribes to init, login, friend, error
 * and achievement events, which OnDestroy removes again. When init or login finishes while logged
 * in, friends are requested. OnGetFriends parses them and starts one avatar download per friend,
 * and the last download to finish hands the friends to the friend manager and rebuilds the
 * leaderboard. A completed achievement shows a popup and saves its type and level.
 */
using LitJson;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UIScreens : MonoBehaviour {

  public bool ForceNewPlayerMode;
  public PageChanger pageChanger;

  public FacebookManager facebook;
  public CompetitionLogic competitionLogic;
  public FacebookFriendManager friendManager;
  public CurrencySystem currency;
  public UILeaderboard uiLeaderboard;
  public AchievementsControl achievementsControl;
  public AchievementPopup achievementPopup;

  private string[] urls;
  private List<Texture> images;
  private int imagesLoaded;
  private FacebookFriend[] facebookFriends;

  [HideInInspector]
  private static string _newPlayerKey = "newplayer";
  public static string NewPlayerKey { get { return _newPlayerKey; } }


  public string NewPlayerPage = "Create License";
  public string ReturningPlayerPage = "Main Menu";

	// Use this for initialization
	void Start () {
    if (ForceNewPlayerMode)
    {
      //Give the user the credits they missed out on
      currency.AddCredits(1000);
      Debug.Log("UIScreens - ForceNewPlayerMode enabled.");
      // DeleteAll also removes NewPlayerKey, so the check below then opens NewPlayerPage.
      PlayerPrefs.DeleteAll();
    }

    facebook.Init();
    // Init and login both end in OnLogin, which asks for friends only when a session is logged in.
    facebook.OnInit += OnLogin;
    facebook.OnLogin += OnLogin;
    competitionLogic.OnGetFriends += OnGetFriends;
    competitionLogic.OnFBError += OnFBError;

    //Listen for achievements
    achievementsControl.CompletedAchievement += OnAchievementCompleted;

    if (!PlayerPrefs.HasKey(NewPlayerKey))
      pageChanger.startingPage = NewPlayerPage;
    else
      pageChanger.startingPage = ReturningPlayerPage;

    // Awake runs again here, after startingPage has been chosen.
    pageChanger.Awake();
	}

  private void OnAchievementCompleted(int type, int level)
  {
    Debug.Log("UIInGameHUD::OnAchievementCompleted() - " + achievementsControl.achievementSets[type].title + " - " + achievementsControl.GetTitle(type, level));
    achievementPopup.SetAchievement(achievementsControl.GetIconSprite(type), achievementsControl.GetTitle(type, level), achievementsControl.GetDescription(type, level), level, true);
    PlayerPrefs.SetInt("last_ach_type", type);
    PlayerPrefs.SetInt("last_ach_level", level);
  }

  private void OnFBError(string msg)
  {

  }

  private void OnLogin()
  {
    Debug.Log("UIScreens::OnLogin - FB Ready");
    if (facebook.IsLoggedIn())
    {
      competitionLogic.DoGetFriends();
    }
  }

  private void OnGetFriends(JsonData friendData)
  {
    // Only an array is read; anything else leaves the last friends as they are.
    if (friendData == null || !friendData.IsArray) return;
    urls = new string[friendData.Count];
    // Filled with nulls up to Count so downloads can store textures by index in whatever order
    // they finish.
    images = new List<Texture>(new Texture[friendData.Count]);
    imagesLoaded = 0;
    facebookFriends = new FacebookFriend[friendData.Count];
    // An empty array starts no downloads, so ProcessImages and the leaderboard refresh do not run.
    if (friendData != null && friendData.IsArray && friendData.Count > 0)
    {
      for (var i = 0; i < friendData.Count; i++)
      {
        Debug.Log(friendData[i]["avatarURL"]);
        // Each entry must hold user.id, user.name, an integer score and avatarURL.
        facebookFriends[i] = new FacebookFriend(friendData[i]["user"]["id"].ToString(),
                                                friendData[i]["user"]["name"].ToString(),
                                                (int) friendData[i]["score"]);

        urls[i] = friendData[i]["avatarURL"].ToString();
        StartCoroutine(DownloadImage(i));
      }
    }
  }

  private IEnumerator DownloadImage(int i)
  {
    WWW www = new WWW(urls[i]);
    yield return www;

    images[i] = www.texture;
    imagesLoaded++;
    // Example: with three friends the counter reaches 1, 2, 3, and only the third completion calls
    // ProcessImages.
    if (imagesLoaded == urls.Length) ProcessImages();
  }

  private void ProcessImages()
  {
    for (int i = 0; i < facebookFriends.Length; i++)
    {
      facebookFriends[i].SetPic((Texture2D)images[i]);
    }

    friendManager.AddFriends(facebookFriends.ToList());
    uiLeaderboard.PopulateLeaderboard();
  }

	// Update is called once per frame
	void Update () {
	
	}

  void OnDestroy()
  {
    facebook.OnInit -= OnLogin;
    facebook.OnLogin -= OnLogin;
    competitionLogic.OnGetFriends -= OnGetFriends;
    competitionLogic.OnFBError -= OnFBError;
    achievementsControl.CompletedAchievement -= OnAchievementCompleted;
  }
}
