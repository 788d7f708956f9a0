// Stand-in for Unity Ads (UnityEngine.Advertisements, legacy 2.x API): no ad is shown; Show records the
// placement in Advertisement.shown and at once calls the result callback with Advertisement.nextResult.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Host hook: the result the next ads report (default Finished: the player watched to the end).</summary>
        public static ShowResult nextResult = ShowResult.Finished;

        /// <summary>Every placement shown, in order ("" for the default placement).</summary>
        public static readonly List<string> shown = new List<string>();

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId) => Initialize(gameId, false);
        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady() => true;
        public static bool IsReady(string placementId) => true;

        public static void Show() => Show("", null);
        public static void Show(string placementId) => Show(placementId, null);
        public static void Show(ShowOptions showOptions) => Show("", showOptions);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            shown.Add(placementId ?? "");
            showOptions?.resultCallback?.Invoke(nextResult);
        }

        /// <summary>Called by Host.Reset.</summary>
        internal static void Reset()
        {
            nextResult = ShowResult.Finished;
            shown.Clear();
            isInitialized = false;
        }
    }
}
