// Stand-in for Unity Analytics (UnityEngine.Analytics): nothing is sent; each event is recorded as a line
// in Analytics.events ("name", "name {key=value, ...}", "Transaction product amount currency").
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        /// <summary>Every event sent, in order (host/tests read and clear it).</summary>
        public static readonly List<string> events = new List<string>();

        public static AnalyticsResult CustomEvent(string customEventName) => Record(customEventName);

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (eventData == null || eventData.Count == 0) return Record(customEventName);
            var pairs = eventData.Select(p => p.Key + "=" + System.Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            return Record(customEventName + " {" + string.Join(", ", pairs) + "}");
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency) =>
            Record("Transaction " + productId + " " + amount.ToString(CultureInfo.InvariantCulture) + " " + currency);

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature) =>
            Transaction(productId, amount, currency);

        static AnalyticsResult Record(string line)
        {
            events.Add(line);
            return AnalyticsResult.Ok;
        }

        /// <summary>Called by Host.Reset.</summary>
        internal static void Reset() { events.Clear(); }
    }
}
