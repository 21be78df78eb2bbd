/*
 * Tracks the demon's lives, which drop by one each time the demon's Crashed event fires, and
 * shrinks the pair of HUD blobs indexed by the new life count. Update runs only while that shrink
 * animation plays, and a queued life loss waits in its coroutine until the animation finishes. The
 * HUD warning colour darkens as lives fall. At zero lives the bar raises DemonDeath and plays the
 * death sound.
 */
using UnityEngine;
using System.Collections;

public class LifeBar : MonoBehaviour {
	
	public AnimationCurve	LifeDisapear;
    public Transform[]      LifeBlobs;
    public DemonControl     Demon;
    public Renderer         HudWarning;

    private int             lives = 1;
    private Vector3         lifeBlobSize;
    private Vector3[]       StartPositions;
    private float           LifeOutAnim;
    public delegate void    SimpleEvent();
    public event SimpleEvent DemonDeath;

    // Use this for initialization
    void Start()
    {
        LifeOutAnim = 0;
        enabled = false;
        lifeBlobSize = LifeBlobs[0].localScale;
        Demon.Crashed += LoseLife;
    }

    public void LoseLife()
    {
        if(lives>0)
        {
            StartCoroutine(LoseLifeCo());
        }
    }

    public IEnumerator LoseLifeCo()
    {
        // Holds the loss back while a previous blob animation is still running, so losses animate
        // one after another.
        while (enabled)
        {
            yield return 0;
        }
        lives--;

        // The intensity is lives * 2 / 7, clamped to 0..1: 3 lives give 6/7 grey, and 0 lives give
        // black.
        float intensity = Mathf.Clamp01((lives * 2) / 7f);
        Debug.Log(intensity);
        HudWarning.material.SetColor("_Color", new Color(intensity, intensity, intensity));

        if (lives == 0)
        {
            DemonDeath();
            GlobalSounds.inst.PlaySound("Die", 0.2f);
        }
        LifeOutAnim = 0;
        enabled = true;
    }

    Transform[] LifeIcons(int life)
    {
        // Life n owns blobs 2n and 2n+1. Null is returned if n is negative or 2n+1 is out of
        // range; for example, life 2 needs at least 6 blobs.
        Transform[] icons = new Transform[2];
        if (LifeBlobs.Length > life * 2 + 1 && life >= 0)
        {
            icons[0] = LifeBlobs[life*2];
            icons[1] = LifeBlobs[life*2 + 1];
            return icons;
        }
        else
        {
            return null;
        }
        
    }
	
	// Update is called once per frame
	void Update () {
		if(LifeOutAnim < 1)
        {
            // The animation time reaches 1 after half a second.
            LifeOutAnim += Time.deltaTime * 2;
            Transform[] icons = LifeIcons(lives);
            if (icons != null)
            {
                foreach(Transform t in icons)
                {
                    // Each blob is scaled by the curve at the current time, then its original x is
                    // restored, so only y and z shrink.
                    t.localScale = lifeBlobSize * LifeDisapear.Evaluate(LifeOutAnim);
                    t.localScale = new Vector3(lifeBlobSize.x, t.localScale.y, t.localScale.z);
                }
            }
            else
            {
                // With no blobs for this life there is nothing to animate, so Update stops.
                enabled = false;
            }
        }
        else
        {
            enabled = false;
        }
	}
}
