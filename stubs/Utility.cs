// Stand-in for the product's toast sender: prints the toast and keeps it.
using System;
using System.Collections.Generic;

namespace IXVEVO.Omen.Core.Common.Utilities
{
    public static class Utility
    {
        public static List<string> Toasts { get; } = new List<string>();

        public static void SendToast(string title, string text, string tag, string icon = null)
        {
            Toasts.Add(title + ": " + text);
            Console.WriteLine("[toast] " + title + ": " + text);
        }
    }
}
