// Stand-in for Firebase Analytics (Firebase, Firebase.Analytics): records the logged events, no network.
// Written from the game's callers. No type named `Analytics` here: the game calls UnityEngine.Analytics by simple name.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Firebase
{
    // Imported by the game, nothing of it is used.
    internal static class FirebasePlaceholder { }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string Name { get; }
        public object Value { get; }

        public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, double parameterValue) { Name = parameterName; Value = parameterValue; }

        public override string ToString() =>
            Name + "=" + (Value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : Value);
    }

    public static class FirebaseAnalytics
    {
        public const string EventUnlockAchievement = "unlock_achievement";
        public const string ParameterAchievementId = "achievement_id";

        /// Every logged event in order: the name alone, or "name(param=value, ...)".
        public static readonly List<string> events = new List<string>();

        public static void LogEvent(string name) => Record(name);
        public static void LogEvent(string name, string parameterName, string parameterValue) =>
            Record(name, new Parameter(parameterName, parameterValue));
        public static void LogEvent(string name, string parameterName, long parameterValue) =>
            Record(name, new Parameter(parameterName, parameterValue));
        public static void LogEvent(string name, string parameterName, double parameterValue) =>
            Record(name, new Parameter(parameterName, parameterValue));
        public static void LogEvent(string name, params Parameter[] parameters) => Record(name, parameters);

        static void Record(string name, params Parameter[] parameters)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            events.Add(parameters == null || parameters.Length == 0
                ? name
                : name + "(" + string.Join(", ", (object[])parameters) + ")");
        }
    }
}
