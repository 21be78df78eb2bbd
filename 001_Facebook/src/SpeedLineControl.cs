/*
 * Plays a half-second speed-line burst on each avoid. Update advances progress at 2 per second,
 * fades the line tint along the curve and slides the lines back to z = -4, then disables itself.
 */
using UnityEngine;

public class SpeedLineControl : MonoBehaviour
{
    public AnimationCurve LineVisablity;
    public Renderer Lines;
    public DemonControl DC;

    float progress;

    void Start()
    {
        DC.Avoided += ShowLines;
        enabled = false;
    }

    public void ShowLines()
    {
        progress = 0;
        enabled = true;
    }
    void Update()
    {
        progress += Time.deltaTime * 2;
        Lines.material.SetColor("_TintColor", new Color(0.2f, 0.2f, 0.2f, LineVisablity.Evaluate(progress)));
        transform.localPosition = new Vector3(0, 0, -4 * progress);
        if (progress > 1)
        {
            enabled = false;
        }
    }
}
