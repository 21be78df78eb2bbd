using Facebook.Unity;
using LitJson;
using UnityEngine;
using System;

public class CompetitionLogic : MonoBehaviour {

  public event Action<JsonData> OnGetFriends;
  public event Action<string> OnFBError;

  // The app's scores of the player and the friends who play, at most 30.
  public string scoresQuery = "/app/scores?fields=score,user.limit(30)";
  // Where a user's picture is found; {0} is the user id.
  public string avatarURLFormat = "https://graph.facebook.com/{0}/picture?width=128&height=128";

  public void DoGetFriends()
  {
    FB.API(scoresQuery, HttpMethod.GET, OnScores);
  }

  // Raises OnGetFriends with an array of {user:{id,name}, score, avatarURL}, in the order of the answer.
  private void OnScores(IGraphResult result)
  {
    string error = result.Error;
    JsonData response = null;
    if (string.IsNullOrEmpty(error))
    {
      response = JsonMapper.ToObject(result.RawResult);
      if (!response.IsObject || !response.ContainsKey("data") || !response["data"].IsArray)
        error = "CompetitionLogic - unexpected answer: " + result.RawResult;
    }
    if (!string.IsNullOrEmpty(error))
    {
      Debug.LogError("CompetitionLogic::OnScores - " + error);
      if (OnFBError != null) OnFBError(error);
      return;
    }

    JsonData entries = response["data"];
    JsonData friends = new JsonData();
    friends.SetJsonType(JsonType.Array);
    for (int i = 0; i < entries.Count; i++)
    {
      string id = entries[i]["user"]["id"].ToString();
      JsonData user = new JsonData();
      user["id"] = id;
      user["name"] = entries[i]["user"]["name"].ToString();

      JsonData friend = new JsonData();
      friend["user"] = user;
      friend["score"] = int.Parse(entries[i]["score"].ToString());
      friend["avatarURL"] = string.Format(avatarURLFormat, id);
      friends.Add(friend);
    }

    if (OnGetFriends != null) OnGetFriends(friends);
  }
}
