// Stand-in for Unity's StackTraceUtility and CrashReport (the reports of runs that ended on an exception).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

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

    /// <summary>
    /// The reports of runs that ended on an exception, kept as the player keeps them on a device: in a
    /// file beside the PlayerPrefs file (NAME.crashes.json for NAME.json), so the next start sees them.
    /// </summary>
    public sealed class CrashReport
    {
        static readonly object gate = new object();

        public readonly DateTime time;
        public readonly string text;

        CrashReport(DateTime time, string text)
        {
            this.time = time;
            this.text = text;
        }

        static string file { get { return Path.ChangeExtension(PlayerPrefs.path, ".crashes.json"); } }

        public static CrashReport[] reports
        {
            get
            {
                lock (gate)
                {
                    if (!File.Exists(file)) return new CrashReport[0];
                    return JsonSerializer.Deserialize<List<Dictionary<string, string>>>(File.ReadAllText(file))
                        .Select(r => new CrashReport(DateTime.Parse(r["time"], CultureInfo.InvariantCulture), r["text"])).ToArray();
                }
            }
        }

        public static void RemoveAll()
        {
            lock (gate) File.Delete(file);
        }

        /// <summary>Keeps a report of the exception that ends the run.</summary>
        internal static void Add(string text)
        {
            lock (gate)
            {
                List<Dictionary<string, string>> all = reports.Select(r => new Dictionary<string, string> { ["time"] = r.time.ToString("o"), ["text"] = r.text }).ToList();
                all.Add(new Dictionary<string, string> { ["time"] = DateTime.Now.ToString("o"), ["text"] = text });
                File.WriteAllText(file, JsonSerializer.Serialize(all));
            }
        }
    }
}
