/*
 * Turns on AccessableGameplayMode in the sibling GameDifficulty when more than three touches
 * happen while the acceleration magnitude is under 6. It fires once, then disables itself.
 */
using UnityEngine;

public class Tweeker : MonoBehaviour
{
    void Activate()
    {
        GameDifficulty difficulty = GetComponent<GameDifficulty>();
        difficulty.AccessableGameplayMode = true;
    }

    void Update()
    {
        if (Input.touchCount > 3)
        {
            if (Input.acceleration.magnitude < 6)
            {
                Activate();
                enabled = false;
            }
        }
    }
}
