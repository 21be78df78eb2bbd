using UnityEngine;
using System.Collections.Generic;

public class FacebookFriendManager : MonoBehaviour {

  // Everyone known so far, one entry per id.
  public List<FacebookFriend> friends = new List<FacebookFriend>();

  // A friend already known by id is replaced by the newer entry (fresh score and picture).
  public void AddFriends(List<FacebookFriend> newFriends)
  {
    foreach (FacebookFriend friend in newFriends)
    {
      int index = friends.FindIndex(f => f.id == friend.id);
      if (index >= 0)
        friends[index] = friend;
      else
        friends.Add(friend);
    }
  }
}
