// Stand-in for the DravaRel game server: each command is a POST of form fields (cmd, cmdId, and for a
// known client userId and userKey = MD5(key + userId + cmd)) to /dravarel/<cmd>/; the answer is a JSON
// object with the cmdId and serverTime, and "error" {"code","desc"} on failure (996: no such user or a
// wrong key). A client without a userId is given a new user and its key. Users are kept in the
// backend's data folder: common.user.pushtoken keeps the device's token, common.user.logout retires the key.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Web;

public static class DravaRelServer
{
    const int ErrorNoSuchUser = 996;
    static readonly object gate = new object();

    public static void Register()
    {
        Add("common.user.pushtoken", (form, user) =>
        {
            user["pushToken"] = form["token"] ?? "";
            return true;
        });
        Add("common.user.logout", (form, user) =>
        {
            user["key"] = Guid.NewGuid().ToString("N");
            return false;
        });
    }

    /// <summary>A command on the signed-in user (a new one for a client without an id); true hands the client its id and key.</summary>
    static void Add(string command, Func<NameValueCollection, JsonObject, bool> run)
    {
        Backend.Route("dravarel/" + command + "/", (request, body) =>
        {
            NameValueCollection form = HttpUtility.ParseQueryString(body);
            JsonObject answer = new JsonObject { ["cmdId"] = int.TryParse(form["cmdId"], out int cmdId) ? cmdId : 0 };
            lock (gate)
            {
                string path = Path.Combine(Backend.dataFolder, "dravarel-users.json");
                JsonArray users = File.Exists(path) && JsonNode.Parse(File.ReadAllText(path)) is JsonArray a ? a : new JsonArray();
                string userId = form["userId"];
                JsonObject user;
                if (string.IsNullOrEmpty(userId))
                {
                    user = new JsonObject { ["_id"] = Guid.NewGuid().ToString("N"), ["key"] = Guid.NewGuid().ToString("N"), ["dateAdded"] = new JsonObject { ["sec"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() } };
                    users.Add(user);
                }
                else
                {
                    user = users.OfType<JsonObject>().FirstOrDefault(u => (string)u["_id"] == userId);
                    if (user == null || form["userKey"] != Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes((string)user["key"] + userId + command))).ToLowerInvariant())
                        user = null;
                }
                if (user == null) answer["error"] = new JsonObject { ["code"] = ErrorNoSuchUser, ["desc"] = "No such user" };
                else if (run(form, user))
                {
                    answer["userId"] = (string)user["_id"];
                    answer["userKey"] = (string)user["key"];
                    answer["user"] = new JsonObject { ["_id"] = (string)user["_id"], ["dateAdded"] = user["dateAdded"].DeepClone() };
                }
                Directory.CreateDirectory(Backend.dataFolder);
                File.WriteAllText(path, users.ToJsonString());
            }
            answer["serverTime"] = new JsonObject { ["sec"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
            return (200, answer.ToJsonString());
        });
    }
}
