/*
 * Extension logging on any object: writes a level prefix and the message to the console, ignoring
 * the source object.
 */
using System;

namespace IXVEVO.Omen.Core.Common.Extensions
{
    public static class LogExtensions
    {
        public static void LogInfo(this object source, string message)
        {
            Console.WriteLine("INFO " + message);
        }

        public static void LogError(this object source, string message)
        {
            Console.WriteLine("ERROR " + message);
        }
    }
}
