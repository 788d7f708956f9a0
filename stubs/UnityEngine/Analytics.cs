// Stand-in for Unity Analytics (UnityEngine.Analytics): nothing is sent; every call answers Ok.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    /// <summary>
    /// Only Ok exists here; Unity's AnalyticsResult also has failure values such as NotInitialized.
    /// </summary>
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName) => AnalyticsResult.Ok;

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) => AnalyticsResult.Ok;

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency) => AnalyticsResult.Ok;

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature) =>
            AnalyticsResult.Ok;
    }
}
