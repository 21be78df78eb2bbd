/*
 * Shield HUD text: Setup and ForceUpdate read the current value from ShieldManager, while
 * SetShieldUI shows a value the caller passes in.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShieldUI : UIBase {
    #region Variables
    private Text shieldField;
    #endregion

    #region LifeCycles
    //SETUP
    public override void Setup(GameObject gameObject) {
        shieldField = gameObject.GetComponent<Text>();
        shieldField.text = "Shield: " + ShieldManager.Instance.Shield;
    }
    #endregion

    #region Methods
    public override void ForceUpdate() {
        shieldField.text = "Shield: " + ShieldManager.Instance.Shield;
    }

    public void SetShieldUI(int shieldVal) {
        shieldField.text = "Shield " + shieldVal; 
    }

    public float Value() {
        return ShieldManager.Instance.Shield;
    }
    #endregion
}
