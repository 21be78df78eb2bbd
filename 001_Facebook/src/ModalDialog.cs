using UnityEngine;

/// <summary>
/// A dialog shown over the screen until closed (e.g. by its close button's onClick).
/// </summary>
public class ModalDialog : MonoBehaviour {

  public void Open()
  {
    gameObject.SetActive(true);
  }

  public void Close()
  {
    gameObject.SetActive(false);
  }
}
