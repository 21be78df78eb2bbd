/*
 * Shared base for HUD widgets: every hook is an empty virtual, so a subclass overrides only the
 * ones it needs.
 */
using UnityEngine;

public abstract class UIBase : MonoBehaviour {
    #region LifeCycles
    public virtual void Setup(GameObject gameObject) {}
    public virtual void Run() {}
    public virtual void UpdateHUD(Vector2 input) {}
    public virtual void UpdateHUD(int value) {}
    public virtual void ForceUpdate() {}
    #endregion
}
