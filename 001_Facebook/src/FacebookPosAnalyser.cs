using UnityEngine;

/// <summary>
/// Marker added to the portal spawner by ObsticalDetector; it has no behaviour of its own.
/// </summary>
public class FacebookPosAnalyser : MonoBehaviour
{
}
