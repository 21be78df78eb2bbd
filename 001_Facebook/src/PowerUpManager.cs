/*
 * Singleton front for power-ups. Awake adds a BoostPowerUp and a ShieldPowerUp component to this
 * object. The public methods pass boost setup, start and reset, and shield values, on to those
 * components, so callers must wait until Awake has run.
 */
using UnityEngine;

public class PowerUpManager : MonoBehaviour
{
    private static PowerUpManager m_Instance = null;
    public static PowerUpManager Instance
    {
        get { return m_Instance; }
    }


    BoostPowerUp BoostScript;
    ShieldPowerUp ShieldScript;

    void Awake()
    {
        m_Instance = this;

        BoostScript = gameObject.AddComponent<BoostPowerUp>();
        ShieldScript = gameObject.AddComponent<ShieldPowerUp>();
    }

	public void SetupBoost(int distTillFinished, int boostSpeed)
    {
        BoostScript.SetupBoost(distTillFinished,boostSpeed);
    }

    public void BeginBoost()
    {
        BoostScript.BeginBoost();
    }


    public void SetShield(int newShieldValue)
    {
        ShieldScript.UpdateShieldValue(newShieldValue);
    }

    public void ResetBoost()
    {
        BoostScript.Reset();
    }

}
