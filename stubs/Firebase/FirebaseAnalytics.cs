// Stand-in for Firebase Analytics (Firebase, Firebase.Analytics): records the logged events, no network.
// Written from the game's callers. No type named `Analytics` here: the game calls UnityEngine.Analytics by simple name.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Firebase.Analytics
{
    public class Parameter
    {
        readonly string name;
        readonly object value;

        public Parameter(string parameterName, string parameterValue) { name = parameterName; value = parameterValue; }
        internal Parameter(string parameterName, double parameterValue) { name = parameterName; value = parameterValue; }

        public override string ToString() =>
            name + "=" + (value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : value);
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
