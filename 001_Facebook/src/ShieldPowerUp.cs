/*
 * Forwards a new shield count to the ShieldManager singleton without refreshing the HUD.
 */
using UnityEngine;

public class ShieldPowerUp : MonoBehaviour
{
    public void UpdateShieldValue(int newShieldvalue)
    {
        ShieldManager.Instance.Shield = newShieldvalue;
    }
}
