/*
 * Adds each per-step distance that the cart reports through DemonMoved to a running total.
 */
using UnityEngine;

public class DistanceText : MonoBehaviour {

    public TextMesh     t;
    public PlayerCart   pc;
    private float       distance;

    void    Awake()
    {
        pc.DemonMoved += UpdateDistance;
    }


    void    UpdateDistance(float d)
    {
        distance += d;
    }
}
