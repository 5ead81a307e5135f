// Stand-in for Unity's ad service (UnityEngine.Advertisements), which this machine lacks: no ad
// network is reached. An ad is ready once initialized and given an answer (the start's `ad`
// command), and Show hands that answer to resultCallback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;
        /// <summary>How the player answers the next ad; null while no ad is ready.</summary>
        public static ShowResult? answer;
        /// <summary>Show plays an ad to its end before it returns, so none is showing between calls.</summary>
        public static bool isShowing;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady(string placementId) => initialized && answer != null;

        public static void Show(string placementId, ShowOptions options)
        {
            var result = answer.Value;
            answer = null;
            Console.WriteLine($"Advertisement: {placementId} shown, {result}");
            options.resultCallback(result);
        }
    }
}
