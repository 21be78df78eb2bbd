/*
 * Plays the player's crash sequence whenever the cart's DM raises Crashed. The model is detached
 * while the cart slows, then reattached behind its slot and eased back into place with particles
 * playing. A new crash stops any running sequence and starts it again. The speed saved before the
 * first crash comes back only if a shield remains.
 */
using System.Collections;
using UnityEngine;

public class PlayerCrashed : MonoBehaviour
{
    Transform originalParent;

    Animator anim;

    [SerializeField]
    ParticleSystem crashParticle;

    float originalSpeed;
    /// <summary>
    /// True from the start of a crash until the model is back at the origin.
    /// </summary>
    bool crashRunning;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    private void Start()
    {
        originalParent = transform.parent;
        PlayerCart.inst.DM.Crashed += ActivateVisualisation;
    }

    void ActivateVisualisation()
    {
        Debug.Log("Activating Visualisation");
        // Stops both an earlier crash and a return in progress, so the sequence always restarts
        // from the top.
        StopAllCoroutines();
        StartCoroutine(ProcessPlayerHitVisualisation());
    }

    IEnumerator ProcessPlayerHitVisualisation()
    {
        // A crash during an earlier crash or return keeps the speed from before the first one.
        if (!crashRunning) originalSpeed = PlayerCart.inst.Speed;
        crashRunning = true;
        while(true)
        {
            if (!PauseManager.Instance.isPaused)
            {
                PlayerCart.inst.Speed = 4.8f;
                anim.SetBool("Crash", true);
                transform.parent = null;
                yield return new WaitForSeconds(0.5f);
                PlayerCart.inst.Speed = 1.5f;
                yield return new WaitForSeconds(1f);
                anim.SetBool("Crash", false);
                // If paused at this point, the loop goes round again and replays the whole
                // slowdown once unpaused.
                if (!PauseManager.Instance.isPaused)
                {
                    transform.parent = originalParent;
                    // Reattached 8 units behind the parent's origin and turned 180 degrees, so the
                    // return starts from there.
                    transform.localPosition = new Vector3(0, 0, -8);
                    transform.localEulerAngles = new Vector3(0, 180, 0);
                    StartCoroutine(ReturnBackToOriginalPos());
                    yield break;
                }
            }
            else//when paused keep the cart stopped
            {
                PlayerCart.inst.Speed = 0;
            }
            yield return null;
        }
    }

    IEnumerator ReturnBackToOriginalPos()
    {
        while (true)
        {
            if (!PauseManager.Instance.isPaused)
            {
                crashParticle.Play();
                // Each frame covers about deltaTime of the remaining gap; at 60 fps the first step
                // from z=-8 is about 0.13. That only approaches zero, so the 0.3 threshold ends
                // it.
                transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, 1f * Time.deltaTime);
                if (Vector3.Distance(transform.localPosition, Vector3.zero) < 0.3f || transform.localPosition == Vector3.zero)
                {
                    crashParticle.Stop();
                    transform.localPosition = Vector3.zero;
                    crashRunning = false;
                    // With no shield left, speed stays at the 1.5 set during the crash.
                    if (ShieldManager.Instance.Shield > 0)
                    {
                        PlayerCart.inst.Speed = originalSpeed;
                    }
                    yield break;
                }
            }
            yield return null;
        }
    }


}
