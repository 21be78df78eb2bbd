using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI lerp.
/// </summary>
public class UILerp : MonoBehaviour {

    public enum LerpType{
        Direct,
        Arced,
    }

    public GameObject target;

    RectTransform myRect;
    public LerpType lerpType;
    public TimePan directLerp;
    public TimePan arcLerp;


    /// <summary>
    /// myRect is fetched for use by the lerps.
    /// </summary>
    void Awake() {
        //Get data
        myRect = GetComponent<RectTransform>();
    }

    void Update(){


    }

    public void BeginLerp(){
        //Start lerping to main canvas
        directLerp.Play();
        arcLerp.Play();
    }
}
