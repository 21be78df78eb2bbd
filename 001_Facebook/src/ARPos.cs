using UnityEngine;
using UnityEngine.UI;

public class ARPos : MonoBehaviour
{
			public Text positionText;
			public Transform ARCameraPos;
	    // Use this for initialization
	    void Start ()
	    {

	    }

	    // Update is called once per frame
	    void Update ()
	    {
		   // Rewritten every frame so the label follows the camera position live.
		   positionText.text = ARCameraPos.position.ToString();
	    }
}
