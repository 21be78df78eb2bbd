/*
 * Rebuilds a ranked text list of friendManager's friends each time PopulateLeaderboard is called,
 * and destroys the rows it made on the previous call first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class UILeaderboard : MonoBehaviour {

  public FacebookFriendManager friendManager;
  // One row per friend is made from rowPrefab under rowParent, best score first.
  public Text rowPrefab;
  public Transform rowParent;

  private List<Text> rows = new List<Text>();

  public void PopulateLeaderboard()
  {
    foreach (Text row in rows)
      Destroy(row.gameObject);
    rows.Clear();

    int rank = 1;
    // OrderByDescending is stable, so friends with equal scores keep their list order and still
    // get separate ranks, as in 1, 2, 3.
    foreach (FacebookFriend friend in friendManager.friends.OrderByDescending(f => f.score))
    {
      Text row = Instantiate(rowPrefab);
      row.transform.SetParent(rowParent, false);
      row.text = rank + ". " + friend.name + " - " + friend.score;
      rows.Add(row);
      rank++;
    }
  }
}
