/*
 * Applies a fixed boost each time the object is enabled: speed 20 until the cart's DemonMoved
 * event has reported 90 units, checked every 0.2 seconds. It writes the cart speed directly and
 * afterwards restores the speed captured at the start.
 */
using UnityEngine;
using System.Collections;

public class PowerUpOverride : MonoBehaviour
{
 
    float currentDistance = 0;

    void OnEnable()
    {
        StartCoroutine(Boost(90,20));
    }

    IEnumerator Boost(int distanceTillFinished, float newSpeed)
    {
        currentDistance = 0;
        DemonControl.UsingPowerUp = true;
        PlayerCart.inst.DemonMoved += UpdateDistance;
        float originalSpeed = PlayerCart.inst.Speed;

        PlayerCart.inst.Speed = newSpeed;

        while (true)
        {
            if (currentDistance >= distanceTillFinished)
            {
                DemonControl.UsingPowerUp = false;
                // Unsubscribing stops later movement from adding to the counter. The counter is
                // also zeroed at the start of each run.
                PlayerCart.inst.DemonMoved -= UpdateDistance;
                PlayerCart.inst.Speed = originalSpeed;

                break;

            }
            else
            {
                yield return new WaitForSeconds(0.2F);
            }
        }

    }
    public void UpdateDistance(float _distance)
    {
        currentDistance += _distance;
    }

}
