// Stand-in for the game server's scoring of a tournament (its zone extension's): a user's result when
// it is out, from the placings it reports ("name,pos", 1 to 4) and the kills and damage it reports.
// The rule:
//   coins    25 x (5 - place) + 10 a kill: 1st 100, 2nd 75, 3rd 50, 4th 25
//   points   the rating's change: +20, +10, -10, -20 by place, and 5 a kill (the kill points);
//            a guest gets none
//   rating   before: a member's online record's (the Dallenex stand-in), else what the user came
//            with; after: before + points, never below 0
//   streak   1st places in a row: one more on a 1st place, else 0
//   record   a member's online record takes the rating and the streak, one more game played (and
//            won on a 1st place), the kills and the damage; a guest has none, so it starts from what
//            it came with (rating, won, lost)
//   stats    each player by place, "place,guest (1 = guest),rating,name,change,kill points"; the
//            others' change by place alone, as their kills are theirs to report
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Sfs2X.Entities.Data;

namespace Sfs2X
{
    internal static class TournamentResult
    {
        private static readonly int[] POINTS = { 20, 10, -10, -20 };
        private static readonly string[] PLACES = { "1st", "2nd", "3rd", "4th" };
        private const int KILL_POINTS = 5;

        /// <summary>"coins", "oldRating", the record after the game ("rating", "streak", "played", "won", "kills", "damage_dealt") and "stats".</summary>
        public static SFSObject For(ServerPlayer user, List<ServerPlayer> seats, string[] placings, int kills, int damage)
        {
            SortedDictionary<int, string> byPlace = new SortedDictionary<int, string>();
            int place = Room.SEATS;
            foreach (string placing in placings)
            {
                string[] data = placing.Split(',');
                byPlace[int.Parse(data[1])] = data[0];
                if (data[0] == user.presName) place = int.Parse(data[1]);
            }
            SFSObject result = SFSObject.NewInstance();
            result.PutInt("coins", 25 * (Room.SEATS + 1 - place) + 10 * kills);
            int points = user.isGuest ? 0 : POINTS[place - 1] + KILL_POINTS * kills;
            Action<JsonObject> score = record =>
            {
                int before = Get(record, "rating");
                record["rating"] = Math.Max(0, before + points);
                record["streak"] = place == 1 ? Get(record, "streak") + 1 : 0;
                record["played"] = Get(record, "played") + 1;
                record["won"] = Get(record, "won") + (place == 1 ? 1 : 0);
                record["kills"] = Get(record, "kills") + kills;
                record["damage_dealt"] = Get(record, "damage_dealt") + damage;
                result.PutInt("oldRating", before);
                foreach (string key in new[] { "rating", "streak", "played", "won", "kills", "damage_dealt" }) result.PutInt(key, Get(record, key));
            };
            if (user.isGuest || !DallenexServer.ChangeRecord(user.name, score))
            {
                score(new JsonObject { ["rating"] = user.points, ["played"] = user.won + user.lost, ["won"] = user.won });
            }

            List<string> stats = new List<string>();
            foreach (KeyValuePair<int, string> placing in byPlace)
            {
                ServerPlayer p = seats.Find(s => s.presName == placing.Value);
                bool isGuest = p == null || p.isGuest;
                int before = p == user ? result.GetInt("oldRating") : p == null ? 0 : p.points;
                int rating = p == user ? result.GetInt("rating") : Math.Max(0, before + (isGuest ? 0 : POINTS[placing.Key - 1]));
                stats.Add(PLACES[placing.Key - 1] + "," + (isGuest ? "1" : "0") + "," + rating + "," + placing.Value + "," + (rating - before) + "," + (p == user ? KILL_POINTS * kills : 0));
            }
            result.PutUtfStringArray("stats", stats.ToArray());
            return result;
        }

        private static int Get(JsonObject record, string key)
        {
            return record[key] == null ? 0 : record[key].GetValue<int>();
        }
    }
}
