using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Sends the end-of-run figures to Facebook analytics as one app event.
/// </summary>
public class GameplayAnalytics : MonoBehaviour {

    #region Variables
    public const string GameOverEvent = "game_over";
    #endregion

    #region Methods
    /// <summary>
    /// The distance travelled is the event's value to sum; world and block go in the SDK's level
    /// and content id parameters.
    /// </summary>
    public void SendGameOverStats(string world, int totalTraveled, string block, int trackDistance, int speed) {
        Dictionary<string, object> parameters = new Dictionary<string, object>() {
            { AppEventParameterName.Level, world },
            { AppEventParameterName.ContentID, block },
            { "total_traveled", totalTraveled },
            { "track_distance", trackDistance },
            { "speed", speed }
        };

        FB.LogAppEvent(GameOverEvent, totalTraveled, parameters);
    }
    #endregion
}
