/*
 * Holds a renderer and a text mesh set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

public class TutoralArrow : MonoBehaviour {

    public Renderer     MultiplerRend;
    public TextMesh     Multipler;
}
