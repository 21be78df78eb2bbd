/*
 * Singleton that counts the shield hits the player has left. It subscribes to the cart's Crashed
 * event in Awake and removes one shield per crash. ResetShield and DeductShield refresh the HUD.
 */
using UnityEngine;

public class ShieldManager : MonoBehaviour
{

	private static ShieldManager m_Instance = null;
	public static ShieldManager Instance {
		get {
			return m_Instance;
		}
	}

	int m_OriginalShieldVal = 0;
	[SerializeField] int m_Shield = 3;

	public int Shield {
		get {
			return m_Shield;
		}
		set {
			m_Shield = value;
		}
	}

	void Awake ()
	{
		m_Instance = this;

		PlayerCart.inst.DM.Crashed += DeductShield;
	}

	void Start ()
	{
		// Captures the serialized starting value so ResetShield can restore it. SetShield replaces
		// both the current and the starting value.
		m_OriginalShieldVal = m_Shield;
	}

	public void SetShield (int shieldVal)
	{
		Debug.Log ("SET SHIELD@@@@@");
		m_Shield = shieldVal;
		m_OriginalShieldVal = shieldVal;
	}

	public void ResetShield ()
	{
		m_Shield = m_OriginalShieldVal;

		HudManager.Instance.Shield.SetShieldUI (m_Shield);
	}

	public void DeductShield ()
	{
		Debug.Log ("Deduct shield" + m_Shield);

		m_Shield = m_Shield - 1;

		Debug.Log ("Deduct shield" + m_Shield);

		// Clamps at zero. For example, a crash with 1 shield left gives 0 and calls HomePortal.
		if (m_Shield <= 0) {
			m_Shield = 0;
			GameOverManager.Instance.HomePortal ();
			DemonControl.UsingPowerUp = true;
		}
		HudManager.Instance.Shield.SetShieldUI (m_Shield);
	}
}
