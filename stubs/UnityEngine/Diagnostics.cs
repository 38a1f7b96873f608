// Stand-in for Unity's StackTraceUtility and CrashReport.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class StackTraceUtility
    {
        StackTraceUtility()
        {
        }

        public static string ExtractStackTrace()
        {
            return Environment.StackTrace;
        }
    }

    // No crash is ever recorded by the stubs themselves; Add records one.
    public sealed class CrashReport
    {
        static readonly List<CrashReport> all = new List<CrashReport>();

        public readonly DateTime time;
        public readonly string text;

        CrashReport(DateTime time, string text)
        {
            this.time = time;
            this.text = text;
        }

        public static CrashReport[] reports
        {
            get { lock (all) return all.ToArray(); }
        }

        public static void RemoveAll()
        {
            lock (all) all.Clear();
        }

        internal static void Add(string text)
        {
            lock (all) all.Add(new CrashReport(DateTime.Now, text));
        }
    }
}
