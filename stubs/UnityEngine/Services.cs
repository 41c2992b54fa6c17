// Stands in for the Unity engine's web requests, analytics and social platform. Web requests are
// made for real with HttpClient; analytics events and leaderboard reports are written to standard
// output, and the leaderboard keeps each board's best score on this device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;

        public override bool isDone
        {
            get { return task.IsCompleted; }
        }
    }

    public class UnityWebRequest
    {
        /// <summary>
        /// Requests time out after 10 seconds here, while a UnityWebRequest has no timeout by
        /// default.
        /// </summary>
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string url;
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string url)
        {
            return new UnityWebRequest { url = url };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation { task = send() };
        }

        async Task send()
        {
            try
            {
                HttpResponseMessage response = await client.GetAsync(url);
                isHttpError = !response.IsSuccessStatusCode;
                downloadHandler.text = await response.Content.ReadAsStringAsync();
            }
            catch (Exception)
            {
                isNetworkError = true;
            }
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class AnalyticsEvent
    {
        /// <summary>
        /// Returns nothing here, while Unity's AnalyticsEvent.Custom returns an AnalyticsResult.
        /// </summary>
        public static void Custom(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>The leaderboards kept on this device: each board's best score.</summary>
    public class LocalLeaderboards
    {
        public Dictionary<string, long> bestScores { get; } = new Dictionary<string, long>();

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bestScores[board] = bestScores.TryGetValue(board, out long best) ? Math.Max(best, score) : score;
            Debug.Log("Leaderboard " + board + ": reported " + score + ", best " + bestScores[board]);
            callback(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.LocalLeaderboards Active = new SocialPlatforms.LocalLeaderboards();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}
