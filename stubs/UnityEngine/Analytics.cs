// Stand-in for the Unity engine's Analytics service: accepts every call and records nothing.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        AnalyticsDisabled,
        TooManyItems,
        SizeLimitReached,
        TooManyRequests,
        InvalidData,
        UnsupportedPlatform
    }

    public enum Gender
    {
        Male,
        Female,
        Unknown
    }

    public static class Analytics
    {
        public static bool enabled { get; set; } = true;
        public static bool limitUserTracking { get; set; }
        public static bool deviceStatsEnabled { get; set; }
        public static bool initializeOnStartup { get; set; } = true;

        /// <summary>
        /// Every call here returns Ok and sends nothing, whatever the input, while Unity can report
        /// results such as NotInitialized or TooManyItems.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName) { return AnalyticsResult.Ok; }
        public static AnalyticsResult CustomEvent(string customEventName, Vector3 position) { return AnalyticsResult.Ok; }
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) { return AnalyticsResult.Ok; }
        public static AnalyticsResult Transaction(string productId, decimal amount, string currency) { return AnalyticsResult.Ok; }
        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature) { return AnalyticsResult.Ok; }
        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature, bool usingIAPService) { return AnalyticsResult.Ok; }
        public static AnalyticsResult SetUserId(string userId) { return AnalyticsResult.Ok; }
        public static AnalyticsResult SetUserGender(Gender gender) { return AnalyticsResult.Ok; }
        public static AnalyticsResult SetUserBirthYear(int birthYear) { return AnalyticsResult.Ok; }
        public static AnalyticsResult FlushEvents() { return AnalyticsResult.Ok; }
        public static AnalyticsResult ResumeInitialization() { return AnalyticsResult.Ok; }
    }

    public static class AnalyticsEvent
    {
        public static AnalyticsResult Custom(string eventName) { return AnalyticsResult.Ok; }
        public static AnalyticsResult Custom(string eventName, IDictionary<string, object> eventData) { return AnalyticsResult.Ok; }
        public static AnalyticsResult GameStart() { return AnalyticsResult.Ok; }
        public static AnalyticsResult GameStart(IDictionary<string, object> eventData) { return AnalyticsResult.Ok; }
        public static AnalyticsResult GameOver() { return AnalyticsResult.Ok; }
        public static AnalyticsResult ScreenVisit(string screenName) { return AnalyticsResult.Ok; }
        public static AnalyticsResult TutorialStart() { return AnalyticsResult.Ok; }
        public static AnalyticsResult TutorialComplete() { return AnalyticsResult.Ok; }
    }
}
