/*
 * Applies the stored performance level at startup. It sets the matching quality level and fixes
 * the track render amount at 40. On Low it turns off the sun light, and on Low or Mid it uses
 * WorldLightingColor as the ambient light.
 */
using UnityEngine;
public class ConfigureGamePerformance : MonoBehaviour
{
    public TrackManagement TM;
    public Light Sun;

    public Color WorldLightingColor;

    public float[] TrackRenderAmount;
    void Awake()
    {
        PerformanceManagement.PerformanceLevel level = PerformanceManagement.GetPerformanceLevel();
        QualitySettings.SetQualityLevel((int)level, true);
        TM.SetTrackRenderAmount(40);
        if (level == PerformanceManagement.PerformanceLevel.Low)
        {
            Sun.enabled = false;
            RenderSettings.ambientLight = WorldLightingColor;
        }
        if (level == PerformanceManagement.PerformanceLevel.Mid)
        {
            RenderSettings.ambientLight = WorldLightingColor;
        }

    }
}
