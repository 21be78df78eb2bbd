/*
 * Holds a device performance level in a static field, saved under the DevicePerformance
 * PlayerPrefs key. Awake loads the saved level or defaults to High, then applies it as the quality
 * level index and saves it. The enum values 0 to 2 double as quality indices.
 */
using UnityEngine;

public class PerformanceManagement : MonoBehaviour
{
    public enum PerformanceLevel
    {
        Low = 0,
        Mid = 1,
        High = 2
    }

    static PerformanceLevel Performance = PerformanceLevel.High;

    void Awake()
    {
        if (PlayerPrefs.HasKey("DevicePerformance"))
        {
            Performance = (PerformanceLevel)PlayerPrefs.GetInt("DevicePerformance");
        }
        else
        {
            int FillRate = SystemInfo.graphicsPixelFillrate;
            int GraphicsMemorySize = SystemInfo.graphicsMemorySize;
            int SystemMemorySize = SystemInfo.systemMemorySize;
            Performance = PerformanceLevel.High;
        }
        SetPerformanceLevel(Performance);
    }

    public static void SetPerformanceLevel(PerformanceLevel p)
    {
        Performance = p;
        QualitySettings.SetQualityLevel((int)Performance, true);
        PlayerPrefs.SetInt("DevicePerformance", (int)Performance);
    }

    public static void IncrementPerformanceLevel()
    {
        Performance = Performance + 1;
        // Wraps around the enum count: High (2) + 1 = 3, and 3 mod 3 gives Low (0). Unlike
        // SetPerformanceLevel, this saves the level but does not apply the quality.
        Performance = (PerformanceLevel)((int)Performance % System.Enum.GetNames(typeof(PerformanceLevel)).Length);
        PlayerPrefs.SetInt("DevicePerformance", (int)Performance);
    }

    public static PerformanceLevel GetPerformanceLevel()
    {
        return Performance;
    }
}
