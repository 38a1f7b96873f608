// Stand-in for the crash report service: POST /crash with the form fields cmd=common.crashReport and
// crash_logs (a JSON list of {date_logged, content}); each upload is added to crashes.log in the
// backend's data folder.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Web;

public static class CrashReports
{
    public static void Register()
    {
        Backend.Route("crash", (request, body) =>
        {
            NameValueCollection form = HttpUtility.ParseQueryString(body);
            if (form["cmd"] != "common.crashReport" || string.IsNullOrEmpty(form["crash_logs"])) return (400, "{\"error\":\"bad request\"}");
            Directory.CreateDirectory(Backend.dataFolder);
            File.AppendAllText(Path.Combine(Backend.dataFolder, "crashes.log"), form["crash_logs"] + Environment.NewLine);
            Console.WriteLine("[Backend] crash reports stored");
            return (200, "{}");
        });
    }
}
