// Stand-in for the Dallenex online-service server: users kept in Backend.dataFolder (register, log in
// with the right password only, forgotten password, sync of the user's data), leaderboards and ranks
// computed from the users' data (the game server keeps their tournament results there). Plain JSON
// over HTTP: each command is a POST of form fields to /dallenex/<command>; the answer is a JSON
// object, with "error" {"code","desc"} on failure.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Web;

public static class DallenexServer
{
    const int ApiMajor = 2, ApiMinor = 2;
    const int ErrorFailed = 1, ErrorNotLoggedIn = 2;

    /// <summary>Fields the server keeps for itself; a sync cannot set them and only some are shown.</summary>
    static readonly string[] kept = { "id", "username", "password", "email", "optIn", "age", "guest", "facebookID", "session", "resetToken", "exp" };
    static readonly string[] hidden = { "password", "email", "optIn", "age", "session", "resetToken" };

    /// <summary>Which user field each board ranks by.</summary>
    static readonly Dictionary<string, string> boards = new Dictionary<string, string>
    {
        { "world", "rating" }, { "bmdamage", "damage_dealt" }, { "bmdamagerank", "damage_dealt" },
    };

    static readonly object gate = new object();

    delegate JsonObject Command(NameValueCollection form, JsonArray users, JsonObject me);

    public static void Register()
    {
        Add("client.init", false, (form, users, me) => me == null ? new JsonObject() : new JsonObject { ["user"] = View(me) });
        Add("user.register", false, UserRegister);
        Add("user.login", false, UserLogin);
        Add("user.logout", true, (form, users, me) => { me.Remove("session"); return new JsonObject(); });
        Add("user.forgottenPassword", false, ForgottenPassword);
        Add("user.sync", true, Sync);
        Add("leaderboard.page", false, LeaderboardPage);
        Add("leaderboard.rank", true, LeaderboardRank);
        Add("progress.rank", false, (form, users, me) => new JsonObject { ["rank"] = Rank(Among(users, form, me), "rating", Int(form["exp"])) });
    }

    static void Add(string command, bool needsLogin, Command run)
    {
        Backend.Route("dallenex/" + command, (request, body) =>
        {
            NameValueCollection form = HttpUtility.ParseQueryString(body);
            JsonObject answer;
            lock (gate)
            {
                JsonArray users = Load("dallenex-users.json");
                string session = form["session"];
                JsonObject me = string.IsNullOrEmpty(session) ? null : users.OfType<JsonObject>().FirstOrDefault(u => Str(u, "session") == session);
                answer = needsLogin && me == null ? Error(ErrorNotLoggedIn, "Not logged in") : run(form, users, me);
                Save("dallenex-users.json", users);
            }
            answer["serverTime"] = new JsonObject { ["sec"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
            answer["apiVersion"] = new JsonObject { ["major"] = ApiMajor, ["minor"] = ApiMinor };
            return (200, answer.ToJsonString());
        });
    }

    /// <summary>
    /// The game server's hold on a member's online record (its tournament results): the change runs
    /// on the record of the registered user of that name, which is then kept; false for no such member.
    /// </summary>
    public static bool ChangeRecord(string username, Action<JsonObject> change)
    {
        lock (gate)
        {
            JsonArray users = Load("dallenex-users.json");
            JsonObject user = users.OfType<JsonObject>().FirstOrDefault(u => !Bool(u, "guest") && string.Equals(Str(u, "username"), username, StringComparison.OrdinalIgnoreCase));
            if (user == null) return false;
            change(user);
            Save("dallenex-users.json", users);
            return true;
        }
    }

    static JsonObject UserRegister(NameValueCollection form, JsonArray users, JsonObject me)
    {
        int id = users.Count == 0 ? 1 : users.OfType<JsonObject>().Max(u => Num(u, "id")) + 1;
        JsonObject user = new JsonObject { ["id"] = id };
        string username = form["username"];
        if (username == null)
        {
            user["username"] = "Guest" + id;
            user["guest"] = true;
        }
        else
        {
            if (username.Trim() == "" || string.IsNullOrEmpty(form["password"]) || string.IsNullOrEmpty(form["email"]))
                return Error(ErrorFailed, "Enter a username, email and password");
            if (users.OfType<JsonObject>().Any(u => string.Equals(Str(u, "username"), username, StringComparison.OrdinalIgnoreCase)))
                return Error(ErrorFailed, "That username is taken");
            if (users.OfType<JsonObject>().Any(u => string.Equals(Str(u, "email"), form["email"], StringComparison.OrdinalIgnoreCase)))
                return Error(ErrorFailed, "That email is already registered");
            user["username"] = username;
            user["password"] = Hash(form["password"], Guid.NewGuid().ToString("N"));
            user["email"] = form["email"];
            user["optIn"] = form["optIn"] == "1";
            user["age"] = Int(form["age"]);
            user["guest"] = false;
        }
        users.Add(user);
        return LoggedIn(user);
    }

    static JsonObject UserLogin(NameValueCollection form, JsonArray users, JsonObject me)
    {
        JsonObject user = users.OfType<JsonObject>().FirstOrDefault(u => string.Equals(Str(u, "username"), form["username"], StringComparison.OrdinalIgnoreCase));
        string stored = user == null ? null : Str(user, "password");
        if (stored == null || Hash(form["password"] ?? "", stored.Split(':')[0]) != stored)
            return Error(ErrorFailed, "Incorrect username or password");
        return LoggedIn(user);
    }

    static JsonObject LoggedIn(JsonObject user)
    {
        user["session"] = Guid.NewGuid().ToString("N");
        return new JsonObject { ["session"] = Str(user, "session"), ["user"] = View(user) };
    }

    static JsonObject ForgottenPassword(NameValueCollection form, JsonArray users, JsonObject me)
    {
        JsonObject user = users.OfType<JsonObject>().FirstOrDefault(u => !string.IsNullOrEmpty(form["email"]) && string.Equals(Str(u, "email"), form["email"], StringComparison.OrdinalIgnoreCase));
        if (user == null) return Error(ErrorFailed, "No account has that email");
        user["resetToken"] = Guid.NewGuid().ToString("N");
        Console.WriteLine("[Backend] Dallenex: password reset mail for " + Str(user, "username") + " to " + Str(user, "email"));
        return new JsonObject();
    }

    /// <summary>Keeps every field of the uploaded data except the server's own.</summary>
    static JsonObject Sync(NameValueCollection form, JsonArray users, JsonObject me)
    {
        if (!(JsonNode.Parse(form["data"] ?? "{}") is JsonObject data)) return Error(ErrorFailed, "Bad data");
        foreach (KeyValuePair<string, JsonNode> field in data.ToList())
            if (!kept.Contains(field.Key)) me[field.Key] = field.Value?.DeepClone();
        return new JsonObject { ["user"] = View(me) };
    }

    static JsonObject LeaderboardPage(NameValueCollection form, JsonArray users, JsonObject me)
    {
        if (!boards.TryGetValue(form["board"] ?? "", out string field)) return Error(ErrorFailed, "No such leaderboard");
        List<JsonObject> among = Among(users, form, me).OrderByDescending(u => Num(u, field)).ThenBy(u => Num(u, "id")).ToList();
        int page = Int(form["page"]), size = Math.Max(1, Int(form["pageSize"]));
        return new JsonObject
        {
            ["page"] = page,
            ["total"] = among.Count,
            ["scores"] = new JsonArray(among.Skip(page * size).Take(size).Select(u => (JsonNode)new JsonObject
            {
                ["rank"] = Rank(among, field, Num(u, field)), ["score"] = Num(u, field), ["user"] = View(u)
            }).ToArray()),
        };
    }

    static JsonObject LeaderboardRank(NameValueCollection form, JsonArray users, JsonObject me)
    {
        if (!boards.TryGetValue(form["board"] ?? "", out string field)) return Error(ErrorFailed, "No such leaderboard");
        return new JsonObject { ["rank"] = Rank(Among(users, form, me), field, Num(me, field)) };
    }

    /// <summary>The registered users, or only those with the given Facebook ids (and the user).</summary>
    static List<JsonObject> Among(JsonArray users, NameValueCollection form, JsonObject me)
    {
        IEnumerable<JsonObject> all = users.OfType<JsonObject>().Where(u => !Bool(u, "guest"));
        if (form["facebookIDs"] == null) return all.ToList();
        string[] ids = form["facebookIDs"].Split(',', StringSplitOptions.RemoveEmptyEntries);
        return all.Where(u => u == me || ids.Contains(Str(u, "facebookID"))).ToList();
    }

    static int Rank(List<JsonObject> among, string field, int value)
    {
        return 1 + among.Count(u => Num(u, field) > value);
    }

    /// <summary>What others may see of a user; "exp" is the user's rating.</summary>
    static JsonObject View(JsonObject user)
    {
        JsonObject view = new JsonObject();
        foreach (KeyValuePair<string, JsonNode> field in user)
            if (!hidden.Contains(field.Key)) view[field.Key] = field.Value?.DeepClone();
        view["exp"] = Num(user, "rating");
        return view;
    }

    static JsonObject Error(int code, string desc)
    {
        return new JsonObject { ["error"] = new JsonObject { ["code"] = code, ["desc"] = desc } };
    }

    static string Hash(string password, string salt)
    {
        return salt + ":" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(salt + password)));
    }

    static string Str(JsonObject o, string key)
    {
        return o[key] is JsonValue v && v.TryGetValue(out string s) ? s : null;
    }

    static int Num(JsonObject o, string key)
    {
        if (!(o[key] is JsonValue v)) return 0;
        if (v.TryGetValue(out int i)) return i;
        if (v.TryGetValue(out double d)) return (int)d;
        return v.TryGetValue(out string s) ? Int(s) : 0;
    }

    static bool Bool(JsonObject o, string key)
    {
        return o[key] is JsonValue v && v.TryGetValue(out bool b) && b;
    }

    static int Int(string s)
    {
        return int.TryParse(s, out int i) ? i : 0;
    }

    static JsonArray Load(string name)
    {
        string path = Path.Combine(Backend.dataFolder, name);
        return File.Exists(path) && JsonNode.Parse(File.ReadAllText(path)) is JsonArray a ? a : new JsonArray();
    }

    static void Save(string name, JsonArray data)
    {
        Directory.CreateDirectory(Backend.dataFolder);
        File.WriteAllText(Path.Combine(Backend.dataFolder, name), data.ToJsonString());
    }
}
