// Stand-in for Unity's engine (UnityEngine): Debug, writing to the console and (errors) to Host.Errors.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Write(Text(message), false);
        /// <summary>
        /// This is internal here; Unity's LogError and LogException are public.
        /// </summary>
        internal static void LogError(object message) => Write(Text(message), true);
        internal static void LogException(Exception exception) => Write(exception.GetType().FullName + ": " + exception.Message + "\n" + exception.StackTrace, true);

        static string Text(object message) =>
            message == null ? "Null" : message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message.ToString();

        static void Write(string text, bool error)
        {
            string line = error ? "Error: " + text : text;
            if (error) lock (Host.Errors) Host.Errors.Add(text);
            if (!Host.Quiet) Console.Out.WriteLine(line);
        }
    }
}
