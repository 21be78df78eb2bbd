using UnityEngine;

// One player from the friends' scores: who, their score and, once downloaded, their picture.
public class FacebookFriend {

  public string id;
  public string name;
  public int score;
  public Texture2D pic;

  public FacebookFriend(string id, string name, int score)
  {
    this.id = id;
    this.name = name;
    this.score = score;
  }

  public void SetPic(Texture2D pic)
  {
    this.pic = pic;
  }
}
