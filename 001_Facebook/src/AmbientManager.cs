/*
 * Sets the scene's ambient gradient, fog and a vignette material color to the palette of the
 * current world, and plays a vignette flash on request. Awake publishes the static Instance and
 * Start applies the intro palette. VignetteStartTinting starts a fade-in coroutine that eases the
 * vignette toward flashColor for exitTime seconds. It then starts a fade-out coroutine that eases
 * it back to the fog color. With repeat set, the two phases alternate and a warning sound plays at
 * the end of each fade-in. Both phases share the timer field and are started by name, so
 * StopVigenetteTint can stop them by name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;

public class AmbientManager : MonoBehaviour {
    #region Variables/Settings
    /// <summary>
    /// Each world has four colors: sky, equator and ground feed the trilight ambient gradient, and
    /// the fog color also becomes the vignette's resting color.
    /// </summary>
    [SerializeField] private Color32 introSkyColor;
    [SerializeField] private Color32 introEquatorColor;
    [SerializeField] private Color32 introGroundColor;
    [SerializeField] private Color32 introFogColor;

    [Space(10)]
    [SerializeField] private Color32 iceSkyColor;
    [SerializeField] private Color32 iceEquatorColor;
    [SerializeField] private Color32 iceGroundColor;
    [SerializeField] private Color32 iceFogColor;

    [Space(10)]
    [SerializeField] private Color32 fireSkyColor;
    [SerializeField] private Color32 fireEquatorColor;
    [SerializeField] private Color32 fireGroundColor;
    [SerializeField] private Color32 fireFogColor;

    [Space(10)]
    [SerializeField] private Color32 spaceSkyColor;
    [SerializeField] private Color32 spaceEquatorColor;
    [SerializeField] private Color32 spaceGroundColor;
    [SerializeField] private Color32 spaceFogColor;

    [Space(10)]
    [SerializeField] private Material VignetteMat;

    /// <summary>
    /// flashColor is the flash target; flashSpeed scales the per-frame lerp fraction, and exitTime
    /// is the length in seconds of each fade phase.
    /// </summary>
    [SerializeField] private Color32 flashColor;
    [SerializeField] private float flashSpeed = 5f;
    [SerializeField] private float exitTime = 1.2f;

    /// <summary>
    /// Shared by both fade coroutines; each phase restarts it from zero.
    /// </summary>
    private float timer;
    private static AmbientManager m_Instance;
    private bool repeat;

    #endregion

    #region Properites
    public static AmbientManager Instance {
        get { return m_Instance; }
    }
    #endregion

    #region Lifecycle
    void Awake() {
        m_Instance = this;
    }

    void Start() {
        UpdateAmbient(TrackBlock.WorldType.Start);
    }
    #endregion

    #region Methods
    /// <summary>
    /// World types without a case leave the current ambient, fog and vignette colors untouched.
    /// </summary>
    public void UpdateAmbient(TrackBlock.WorldType WorldType) {
        Debug.Log(WorldType.ToString());
        switch(WorldType) {
            case TrackBlock.WorldType.Start:
                SetGradientColor(introSkyColor, introEquatorColor, introGroundColor, introFogColor);
                break;
            case TrackBlock.WorldType.Ice:
                SetGradientColor(iceSkyColor, iceEquatorColor, iceGroundColor, iceFogColor);
                break;
            case TrackBlock.WorldType.Fire:
                SetGradientColor(fireSkyColor, fireEquatorColor, fireGroundColor, fireFogColor);
                break;
            case TrackBlock.WorldType.Space:
                SetGradientColor(spaceSkyColor, spaceEquatorColor, spaceGroundColor, spaceFogColor);
                break;
        }
    }

    private void SetGradientColor(Color32 skyColor, Color32 equatorColor, Color32 groundColor, Color32 fogColor) {
        RenderSettings.ambientSkyColor = skyColor;
        RenderSettings.ambientEquatorColor = equatorColor;
        RenderSettings.ambientGroundColor = groundColor;
        RenderSettings.fogColor = fogColor;
        // Resetting the vignette here keeps it matching the new fog, which is also the color the
        // fade-out phase returns to.
        VignetteMat.color = fogColor;
    }

    /// <summary>
    /// With _repeat true, the fade-in and fade-out phases alternate until StopVigenetteTint is
    /// called.
    /// </summary>
    public void VignetteStartTinting(bool _repeat = false) {
        repeat = _repeat;

        StartCoroutine("processVigenetteTintFadeIn");
    }

    IEnumerator processVigenetteTintFadeIn() {
        timer = 0f;
        while(true) {
            timer += Time.deltaTime;
            if(timer >= exitTime) {
                timer = 0;
                if(repeat) { GlobalSounds.inst.PlaySound("LowHealthWarning", 0); }
                StopCoroutine("processVigenetteTintFadeIn");
                StartCoroutine("processVigenetteTintFadeOut");
                break;
            }
            // At flashSpeed 5 and 60 frames a second, each frame closes about 8% of the gap to
            // flashColor, so after a 1.2 s phase the color is very close to the target but not
            // exactly on it.
            VignetteMat.color = Color.Lerp(VignetteMat.color, flashColor, flashSpeed * Time.deltaTime);
            yield return null;
        }
    }

    IEnumerator processVigenetteTintFadeOut() {
        timer = 0f;
        while(true) {
            timer += Time.deltaTime;
            if(timer >= exitTime) {
                // StopAllCoroutines stops every coroutine on this component, yet the current step
                // still runs to the break, so the fade-in started two lines down survives.
                StopAllCoroutines();
                StopCoroutine("processVigenetteTintFadeOut");
                if(repeat) { StartCoroutine("processVigenetteTintFadeIn"); }
                break;
            }
            VignetteMat.color = Color.Lerp(VignetteMat.color, RenderSettings.fogColor, flashSpeed * Time.deltaTime);
            yield return null;
        }
    }

    /// <summary>
    /// Leaves the vignette at whatever color the interrupted fade had reached.
    /// </summary>
    public void StopVigenetteTint() {
        StopCoroutine("processVigenetteTintFadeIn");
        StopCoroutine("processVigenetteTintFadeOut");
    }

    #endregion
}
