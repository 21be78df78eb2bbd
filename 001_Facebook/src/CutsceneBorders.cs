using UnityEngine;

public class CutsceneBorders : AnimatedMenuBase {

    public static CutsceneBorders inst;

	// Use this for initialization
    void Awake()
    {
        // Static handle is overwritten by whichever instance awakes last.
        inst = this;
    }

	
}
