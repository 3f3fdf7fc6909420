using System;

namespace Norremex
{
    public enum LogMsgType
    {
        Normal,
        Incoming,
        Outgoing,
        Warning,
        Error
    }

    public static class Log
    {
        /// <summary>
        /// Switches the output on or off.
        /// </summary>
        public static bool LogState = true;

        public static void ToConsole(LogMsgType type, string msg)
        {
            if (LogState)
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + type + ": " + msg);
        }
    }
}
