/*
 * Animates a vignette object and the camera field of view when game state reports that a boost
 * starts or ends. Start records the camera's field of view and subscribes to both events. Each
 * handler stops the running coroutine before it starts the next one, so only one loop drives the
 * transform and field of view at a time. Neither loop ever exits; it runs until the next event
 * replaces it.
 */
using UnityEngine;
using System.Collections;

public class BoostCamVignetteEffect : MonoBehaviour
{
	public GameObject m_VignetteObj;
	public Material m_VignetteMat;

	Transform m_Vigenette_Original_Trans;

	public Camera m_Camera;
	float m_CameraOriginalFOV;

	void Start ()
	{
		m_Vigenette_Original_Trans = m_VignetteObj.transform;
		m_CameraOriginalFOV = m_Camera.fieldOfView;

        GameState.Instance.Event_ActivatedBoost += EnableExtraEffects;
        GameState.Instance.Event_DeactivatedBoost += DisableExtraEffects;
    }

    void EnableExtraEffects()
    {
        StopAllCoroutines();
        StartCoroutine(LerpToWarpEffect());

        // The tint switches at once; only the transform and field of view are eased.
        m_VignetteMat.color = Color.white;
    }

    void DisableExtraEffects()
    {
        StopAllCoroutines();
        StartCoroutine(LerpBackToOriginalState());
    }

    IEnumerator LerpToWarpEffect()
    {
        while (true)
        {
            // A lerp factor of deltaTime*2 closes about 3.3% of the remaining gap per frame at 60
            // fps, so each value approaches its target exponentially and never lands on it
            // exactly.
            m_VignetteObj.transform.localPosition = Vector3.Lerp(m_VignetteObj.transform.localPosition, new Vector3(0, 0, 0.1f), Time.deltaTime * 2);
            m_VignetteObj.transform.localEulerAngles = Vector3.Lerp(m_VignetteObj.transform.localEulerAngles, Vector3.zero, Time.deltaTime * 2);
            m_VignetteObj.transform.localScale = Vector3.Lerp(m_VignetteObj.transform.localScale, new Vector3(0.48f, 0.63f, 1), Time.deltaTime * 2);

            // Widens toward 170 degrees for the warp look.
            m_Camera.fieldOfView = Mathf.Lerp(m_Camera.fieldOfView, 170f, Time.deltaTime * 2);


            yield return null;

        }
    }


    IEnumerator LerpBackToOriginalState()
    {
        
            while (true)
            {
                m_VignetteObj.transform.localPosition = Vector3.Lerp(m_VignetteObj.transform.localPosition, new Vector3(0, 0, 0.16f), Time.deltaTime * 2);
                m_VignetteObj.transform.localEulerAngles = Vector3.Lerp(m_VignetteObj.transform.localEulerAngles, Vector3.zero, Time.deltaTime * 2);
                m_VignetteObj.transform.localScale = Vector3.Lerp(m_VignetteObj.transform.localScale, new Vector3(0.04f, 0.06f, 1), Time.deltaTime * 2);

                // Eases back to the field of view captured in Start, not to a fixed number.
                m_Camera.fieldOfView = Mathf.Lerp(m_Camera.fieldOfView, m_CameraOriginalFOV, Time.deltaTime * 2);

                yield return null;

            }

       
    }

    


}
