using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A screen's navigation buttons, turned off together while a page swap runs.
/// </summary>
public class UINavButtons : MonoBehaviour {

  public Button[] buttons;

  public void EnableButtons()
  {
    SetInteractable(true);
  }

  public void DisableButtons()
  {
    SetInteractable(false);
  }

  private void SetInteractable(bool interactable)
  {
    foreach (Button button in buttons)
    {
      button.interactable = interactable;
    }
  }
}
