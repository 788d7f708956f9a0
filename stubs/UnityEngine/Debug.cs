// Stand-in for Unity's engine (UnityEngine): Debug, writing to the console and to Host.Log / Host.Errors.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Write(Text(message), 0);
        public static void Log(object message, Object context) => Write(Text(message), 0);
        public static void LogWarning(object message) => Write(Text(message), 1);
        public static void LogWarning(object message, Object context) => Write(Text(message), 1);
        public static void LogError(object message) => Write(Text(message), 2);
        public static void LogError(object message, Object context) => Write(Text(message), 2);
        public static void LogException(Exception exception) => Write(exception.GetType().FullName + ": " + exception.Message + "\n" + exception.StackTrace, 2);
        public static void LogException(Exception exception, Object context) => LogException(exception);

        static string Text(object message) =>
            message == null ? "Null" : message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message.ToString();

        static void Write(string text, int level)
        {
            string line = level == 0 ? text : (level == 1 ? "Warning: " : "Error: ") + text;
            lock (Host.Log)
            {
                Host.Log.Add(line);
                if (level == 2) Host.Errors.Add(text);
            }
            if (!Host.Quiet) Console.Out.WriteLine(line);
        }
    }
}
