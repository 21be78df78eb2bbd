/*
 * Creates the HUD widgets at runtime on its own GameObject, binds each one to its
 * inspector-assigned UI object, and ticks the per-frame widgets from Update. Other code reaches
 * the widgets through the static Instance.
 */
using UnityEngine;

public class HudManager : MonoBehaviour {

    #region Variable
    private static HudManager m_Instance;

    [HideInInspector] public ArrowUI Arrow;
    [HideInInspector] public ScoreUI Score;
    [HideInInspector] public ShieldUI Shield;
    [HideInInspector] public TutorialArrowUI TutArrow;

    [SerializeField] private GameObject ArrowObject;
    [SerializeField] private GameObject ScoreUIFieldObj;
    [SerializeField] private GameObject ShieldFieldObj;
    [SerializeField] private GameObject TutorialArrowObj;
    [SerializeField] private GameObject TutorialBackgroundObj;
    #endregion

    #region Properties
    public static HudManager Instance {
        get { return m_Instance; }
    }
    #endregion

    #region PlayableLoop
    void Awake() {
        m_Instance = this;
    }

    /// <summary>
    /// The widget fields stay null until this Start has run.
    /// </summary>
    void Start() {
        Arrow = gameObject.AddComponent<ArrowUI>();
        Score = gameObject.AddComponent<ScoreUI>();
        Shield = gameObject.AddComponent<ShieldUI>();
        TutArrow = gameObject.AddComponent<TutorialArrowUI>();

        Arrow.Setup(ArrowObject);
        Score.Setup(ScoreUIFieldObj);
        Shield.Setup(ShieldFieldObj);
        TutArrow.Setup(TutorialArrowObj, TutorialBackgroundObj);
    }

    /// <summary>
    /// Only the arrow and score are ticked; the shield and tutorial arrow change only when called
    /// directly.
    /// </summary>
    void Update() {
        Arrow.Run();
        Score.Run();
    }
    #endregion
}
