/*
 * Runs the intro. At Start it snaps the game camera to introMainTransform, and StartGame plays the
 * intro animation and begins the player intro. Other code reaches it through the static inst set
 * in Awake.
 */
using UnityEngine;

public class StartBlock : MonoBehaviour {

    public static StartBlock    inst;
    public delegate void        SimpleEvent();
    public event SimpleEvent    IntroFinished;
    
    [SerializeField]        
    private Animation           animation;    

    public delegate void        CameraMovement(Vector3 pos, Quaternion r);
    public event CameraMovement IntroCameraMove;

    public Transform introMainTransform;

    void    Awake()
    {
        inst = this;
    }

    void Start()
    {
        GameCamera.inst.transform.position = introMainTransform.position;
        GameCamera.inst.transform.rotation = introMainTransform.rotation;
    }

    public void StartGame()
    {
        GetComponent<Animation>().Play("introAnim");
        PlayerIntro.Instance.Begin ();
    }

    public Transform GetCameraTransform()
    {
        return introMainTransform;
    }
}
