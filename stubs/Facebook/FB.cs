// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): a sign-in service with no network; the host sets what it answers.
namespace Facebook.Unity
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using LitJson;
    using UnityEngine;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public static class FB
    {
        // Settings the host (or a test) sets.
        // AllowLogin: whether the user accepts a login; otherwise the login comes back cancelled.
        public static bool AllowLogin;
        // GraphDataPath: a JSON file mapping a graph query (exactly as passed to API) to its JSON answer.
        // Without the file, or for a query it does not hold, the answer is {"data":[]}.
        public static string GraphDataPath;
        public static string AppId = "0";

        // Every event given to LogAppEvent, oldest first.
        public static readonly List<LoggedAppEvent> LoggedEvents = new List<LoggedAppEvent>();

        private static readonly Queue<Action> pending = new Queue<Action>();
        private static GameObject dispatcher;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        public class LoggedAppEvent
        {
            public string Name;
            public float? ValueToSum;
            public Dictionary<string, object> Parameters;
        }

        // Back to a fresh start: not initialized, logged out, no events, default settings.
        public static void Reset()
        {
            AllowLogin = false;
            GraphDataPath = null;
            AppId = "0";
            LoggedEvents.Clear();
            pending.Clear();
            IsInitialized = false;
            IsLoggedIn = false;
        }

        public static void Init(Action onInitComplete = null)
        {
            IsInitialized = true;
            Post(() =>
            {
                if (onInitComplete != null)
                {
                    onInitComplete();
                }
            });
        }

        /// <summary>
        /// Any requested permissions are granted back as they are, joined by commas; the real SDK
        /// asks Facebook and the user, so what is granted there can differ from what was asked.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            FacebookResult result;
            if (!IsInitialized)
            {
                result = new FacebookResult(null, "FB.Init() has not been called", false);
            }
            else if (AllowLogin)
            {
                IsLoggedIn = true;
                string granted = permissions == null ? "" : string.Join(",", permissions);
                result = new FacebookResult("{\"granted_permissions\":\"" + granted + "\"}", null, false);
            }
            else
            {
                result = new FacebookResult("{\"cancelled\":true}", null, true);
            }

            Answer(callback, result);
        }

        /// <summary>
        /// The method argument is ignored and nothing is sent, unlike the real SDK, which issues
        /// the Graph request with that HTTP verb; the data file is read again on every call.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            string answer = "{\"data\":[]}";
            if (!string.IsNullOrEmpty(GraphDataPath))
            {
                if (File.Exists(GraphDataPath))
                {
                    JsonData answers = JsonMapper.ToObject(File.ReadAllText(GraphDataPath));
                    if (answers.IsObject && answers.ContainsKey(query))
                    {
                        answer = answers[query].ToJson();
                    }
                }
                else
                {
                    Debug.LogWarning("FB.API: no graph data file at " + GraphDataPath);
                }
            }

            Answer(callback, new FacebookResult(answer, null, false));
        }

        /// <summary>
        /// Events are only stored and printed here; the real SDK sends them to Facebook's app
        /// analytics.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            LoggedEvents.Add(new LoggedAppEvent { Name = logEvent, ValueToSum = valueToSum, Parameters = parameters });

            string line = "FB.LogAppEvent: " + logEvent;
            if (valueToSum.HasValue)
            {
                line += " valueToSum=" + valueToSum.Value;
            }

            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> pair in parameters)
                {
                    line += " " + pair.Key + "=" + pair.Value;
                }
            }

            Debug.Log(line);
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            // No app opened this one: an empty link.
            Answer(callback, new FacebookResult("{\"url\":\"\"}", null, false));
        }

        public static class Mobile
        {
            /// <summary>
            /// Once logged in this always succeeds with a fixed answer that carries no new token,
            /// whereas the real SDK asks Facebook for a fresh token.
            /// </summary>
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                FacebookResult result = IsLoggedIn
                    ? new FacebookResult("{\"refreshed\":true}", null, false)
                    : new FacebookResult(null, "No current access token", false);
                Answer(callback, result);
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
            {
                Answer(callback, new FacebookResult("{\"url\":\"\"}", null, false));
            }
        }

        private static void Answer<T>(FacebookDelegate<T> callback, T result) where T : IResult
        {
            Post(() =>
            {
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        // Like the SDK, answers come back later, on the next frame, not inside the call.
        private static void Post(Action action)
        {
            pending.Enqueue(action);
            if (dispatcher == null)
            {
                dispatcher = new GameObject("FacebookStandIn");
                dispatcher.AddComponent<Dispatcher>();
                UnityEngine.Object.DontDestroyOnLoad(dispatcher);
            }
        }

        private class Dispatcher : MonoBehaviour
        {
            private void Update()
            {
                int count = pending.Count;
                for (int i = 0; i < count; i++)
                {
                    pending.Dequeue()();
                }
            }
        }
    }
}
