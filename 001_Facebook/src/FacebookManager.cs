using Facebook.Unity;
using UnityEngine;
using System;
using System.Collections.Generic;

public class FacebookManager : MonoBehaviour {

  public event Action OnInit;
  public event Action OnLogin;

  // Read permissions asked for at login; the friends' scores need user_friends.
  public List<string> readPermissions = new List<string> { "public_profile", "user_friends" };

  // OnInit is raised when the SDK answers, a frame later, so listeners added right after Init hear it.
  public void Init()
  {
    FB.Init(OnInitComplete);
  }

  public bool IsLoggedIn()
  {
    return FB.IsInitialized && FB.IsLoggedIn;
  }

  // Called by the login button.
  public void Login()
  {
    FB.LogInWithReadPermissions(readPermissions, OnLoginComplete);
  }

  private void OnInitComplete()
  {
    Debug.Log("FacebookManager::OnInitComplete - logged in: " + IsLoggedIn());
    if (OnInit != null) OnInit();
  }

  private void OnLoginComplete(ILoginResult result)
  {
    if (!string.IsNullOrEmpty(result.Error))
    {
      Debug.LogError("FacebookManager::OnLoginComplete - " + result.Error);
      return;
    }
    if (result.Cancelled)
    {
      Debug.Log("FacebookManager::OnLoginComplete - login cancelled");
      return;
    }
    if (OnLogin != null) OnLogin();
  }
}
