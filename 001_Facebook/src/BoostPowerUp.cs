/*
 * Runs one speed boost that lasts for a set distance travelled. SetupBoost stores the distance and
 * speed. BeginBoost starts a coroutine that turns off game difficulty, overrides the cart speed
 * and adds up distance from the cart's DemonMoved event. Every 0.2 seconds the coroutine checks
 * the total and, once it reaches the target, undoes the changes and calls Reset.
 */
using UnityEngine;
using System.Collections;

public class BoostPowerUp : MonoBehaviour
{
   

    int m_Speed;
    int m_DistanceTillFinished;
	float m_CurrentDistance;

	public void SetupBoost(int distTillFinished, int boostSpeed)
    {
        m_Speed = boostSpeed;
        m_DistanceTillFinished = distTillFinished;

    }

	public void BeginBoost()
    {
		// Zero speed or distance, as left by Reset, means nothing is set up, so no boost starts.
		if (m_Speed != 0 && m_DistanceTillFinished != 0) {
			StartCoroutine (Boost (m_DistanceTillFinished, m_Speed));
		}

    }

	IEnumerator Boost(int distanceTillFinished, float boostSpeed)
    {
		if (boostSpeed != 0 && distanceTillFinished != 0) {

			GameDifficulty.inst.DisableGameDiff ();

			DemonControl.UsingPowerUp = true;

			PlayerCart.inst.DemonMoved += UpdateDistance;

			float originalSpeed = PlayerCart.inst.Speed;

			PlayerCart.inst.OverrideAndSetBoostSpeed (boostSpeed);

			GameState.Instance.TriggerActivateBoost ();
		}

        while (true)
        {

			// The check runs only every 0.2 s, so the boost can overshoot by the distance covered
			// in that interval.
			if (m_CurrentDistance >= m_DistanceTillFinished)
            {
                DemonControl.UsingPowerUp = false;
                PlayerCart.inst.DemonMoved -= UpdateDistance;
                PlayerCart.inst.DisableOverridedBoostSpeed (4.8f);
                GameDifficulty.inst.EnableGameDiff();
				// Zeroing speed and distance means a later BeginBoost does nothing until
				// SetupBoost runs again.
				Reset();
				GameState.Instance.TriggerDeactivateBoost ();
                break;

            }
            else
            {
                yield return new WaitForSeconds(0.2F);
            }
        }

    }
    
	void UpdateDistance(float distance)
    {
        m_CurrentDistance += distance;
    }

	public void Reset()
    {
		m_CurrentDistance = 0;
        m_Speed = 0;
        m_DistanceTillFinished = 0;

    }

}
