/*
 * Runs the end-of-run portal sequence as a small distance-driven state machine that Update polls.
 * After EvaluateFadeInDistance, it waits for TrackManagement's traveled distance to pass a
 * threshold and then fades the screen in. After one more unit, it ends the run, plays the menu
 * track and goes idle.
 */
using UnityEngine;

public class PortalManager : MonoBehaviour {
    #region Variables
    public enum Evaluting {
        Nothing, PortalFadeInDistance, PortalFadeOutDistance
    }

    private static PortalManager m_Instance;
    private GameObject m_Portal;
    private Evaluting m_Evaluting;
    private float m_DistUntilFade;
    #endregion

    #region Properites
    public static PortalManager Instance {
        get { return m_Instance; }
    }
    #endregion

    #region LifeCycle
    void Awake() {
        m_Instance = this;
    }

    void Update() {
        switch(m_Evaluting) {
            case Evaluting.PortalFadeInDistance:
                FadeInDistanceCheck();
                break;
            case Evaluting.PortalFadeOutDistance:
                FadeOutDistanceCheck();
                break;
        }
    }
    #endregion

    #region Methods
    public void EvaluateFadeInDistance(float distanceUntilFadeIn, GameObject portal) {
        m_Portal = portal;
        m_Evaluting = Evaluting.PortalFadeInDistance;
        m_DistUntilFade = distanceUntilFadeIn;
    }

    private void FadeInDistanceCheck() {
        // Example: if it was called at 100 traveled with a threshold of 107, the portal turns
        // toward the player until 106, holds its facing from 106 to 107, and fades in once past
        // 107.
        if(TrackManagement.Instance.TotalTraveled > m_DistUntilFade) {
            m_DistUntilFade = 0;
            ProcessFadeIn();
        } else if(TrackManagement.Instance.TotalTraveled < m_DistUntilFade - 1) {
            m_Portal.transform.LookAt(PlayerCart.inst.gameObject.transform);
        }
    }

    private void ProcessFadeIn() {
        CustomFader.Instance.FadeIn();
        GameOverManager.Instance.endGame = false;
        // The fade-out threshold is one unit past the distance at which the fade-in fired.
        EvaluateFadeOutDistance(TrackManagement.Instance.TotalTraveled + 1);
    }

    private void EvaluateFadeOutDistance(float distanceUntilFadeOut) {
        m_Evaluting = Evaluting.PortalFadeOutDistance;
        m_DistUntilFade = distanceUntilFadeOut;
    }

    private void FadeOutDistanceCheck() {
        if(TrackManagement.Instance.TotalTraveled > m_DistUntilFade) {
            m_DistUntilFade = 0;
            ProcessFadeOut();
        }
    }

    private void ProcessFadeOut() { 
        GameOverManager.Instance.ForceEndGame();
        TrackManagement.Instance.ResetTrack();
        SoundManager.Instance.PlayMenuTrack();
        // Returning to Nothing stops Update from polling until the next EvaluateFadeInDistance.
        m_Evaluting = Evaluting.Nothing;
    }

    #endregion
}
