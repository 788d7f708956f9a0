// Stand-in for Unity Ads (UnityEngine.Advertisements, legacy 2.x API): no ad is shown; Show records the
// placement in Advertisement.shown and at once calls the result callback with Finished (watched to the end).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Every placement shown, in order ("" for the default placement).</summary>
        public static readonly List<string> shown = new List<string>();

        public static bool IsReady() => true;

        public static void Show() => Show("", null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            shown.Add(placementId ?? "");
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }

        /// <summary>Called by Host.Reset.</summary>
        internal static void Reset()
        {
            shown.Clear();
        }
    }
}
