// Stand-in for the multiplayer game server (SmartFoxServer 2X with the game's zone extension), run in
// process and reached as 127.0.0.1:9933: users log in to the zone by name, then ask for a tournament
// or a custom (friend) game by name: create, list, search, join. Its rooms seat them with computer
// players, deal the board, send out each turn's moves and dice, and score a tournament's users.
using System;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;

namespace Sfs2X
{
    internal static class GameServer
    {
        public const int PORT = 9933;
        public const string ZONE = "BattleMonkeys";

        private static readonly Dictionary<SmartFox, ServerPlayer> users = new Dictionary<SmartFox, ServerPlayer>();
        private static readonly List<Room> rooms = new List<Room>();
        private static int nextId = 1;
        private static List<int[]> bonuses;

        /// <summary>
        /// Only a local host at port 9933 connects to this in-process server; the real
        /// SmartFoxServer 2X listens over the network, with 9933 as its default TCP port.
        /// </summary>
        internal static bool Accepts(string host, int port)
        {
            return (host == "127.0.0.1" || host == "localhost") && port == PORT;
        }

        internal static void Handle(SmartFox client, IRequest request)
        {
            LoginRequest login = request as LoginRequest;
            if (login != null)
            {
                bool taken = login.zoneName != ZONE || users.ContainsKey(client);
                foreach (ServerPlayer user in users.Values) taken |= user.name == login.userName;
                if (taken)
                {
                    client.Dispatch(SFSEvent.LOGIN_ERROR, "errorMessage", "Cannot log in " + login.userName + " to " + login.zoneName);
                    return;
                }
                users[client] = new ServerPlayer { id = NextId(), name = login.userName, client = client };
                client.Dispatch(SFSEvent.LOGIN, "zone", ZONE);
                return;
            }

            ExtensionRequest ext = (ExtensionRequest)request;
            ServerPlayer me;
            if (!users.TryGetValue(client, out me)) return;
            Console.WriteLine("[SmartFox] " + me.name + ": " + ext.cmd);
            SFSObject p = ext.parameters;
            switch (ext.cmd)
            {
                case "tournament":
                    me.SetDetails(p);
                    Room open = rooms.Find(r => !r.isCustom && r.IsOpen());
                    (open ?? NewRoom(false, me)).Seat(me);
                    break;
                case "create":
                    me.SetDetails(p);
                    NewRoom(true, me).Seat(me);
                    break;
                case "join":
                    me.SetDetails(p);
                    Room room = rooms.Find(r => r.id == p.GetInt("gameId"));
                    if (room != null && room.isCustom && room.IsOpen()) room.Seat(me);
                    else Send(me, "refused", SFSObject.NewInstance());
                    break;
                case "list":
                    SendGames(me, "games", string.Empty);
                    break;
                case "search":
                    SendGames(me, "found", p.GetUtfString("text"));
                    break;
                case "move":
                    if (me.room != null) me.room.Move(me, p.GetInt("x"), p.GetInt("y"));
                    break;
                case "result":
                    if (me.room != null) me.room.Finish(me, p.GetUtfStringArray("placings"), p.GetInt("kills"), p.GetInt("damage"));
                    break;
            }
        }

        internal static void Leave(SmartFox client)
        {
            ServerPlayer me;
            if (!users.TryGetValue(client, out me)) return;
            users.Remove(client);
            if (me.room != null) me.room.Leave(me);
        }

        internal static void Tick()
        {
            foreach (Room room in rooms.ToArray()) room.Tick(Time.realtimeSinceStartup);
        }

        internal static void Send(ServerPlayer to, string cmd, SFSObject parameters)
        {
            to.client.Dispatch(SFSEvent.EXTENSION_RESPONSE, "cmd", cmd, "params", parameters);
        }

        internal static int NextId()
        {
            return nextId++;
        }

        internal static void Close(Room room)
        {
            rooms.Remove(room);
        }

        /// <summary>A tile id drawn by the bonus frequencies of the bonus table that ships with the game.</summary>
        internal static int DealTile()
        {
            if (bonuses == null)
            {
                bonuses = new List<int[]>();
                var file = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(Path.Combine(Engine.resourcesPath, "BonusManager.json")));
                var fields = (Dictionary<string, object>)((Dictionary<string, object>)((List<object>)file["components"])[0])["fields"];
                foreach (Dictionary<string, object> bonus in (List<object>)fields["bonuses"])
                {
                    bonuses.Add(new int[] { Convert.ToInt32(bonus["id"]), Convert.ToInt32(bonus["frequency"]) });
                }
            }
            int total = 0;
            foreach (int[] bonus in bonuses) total += bonus[1];
            int rnd = UnityEngine.Random.Range(0, total);
            foreach (int[] bonus in bonuses)
            {
                if (rnd < bonus[1]) return bonus[0];
                rnd -= bonus[1];
            }
            return 0;
        }

        private static Room NewRoom(bool isCustom, ServerPlayer host)
        {
            Room room = new Room(NextId(), isCustom, host);
            rooms.Add(room);
            return room;
        }

        /// <summary>Custom games as "id,host,hostPoints,inPlay,players", those whose host's name holds the text.</summary>
        private static void SendGames(ServerPlayer to, string cmd, string text)
        {
            List<string> games = new List<string>();
            foreach (Room room in rooms)
            {
                if (room.isCustom && room.host.name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    games.Add(room.id + "," + room.host.name + "," + room.host.points + "," + (room.inPlay ? "true" : "false") + "," + room.seats.Count);
                }
            }
            SFSObject answer = SFSObject.NewInstance();
            answer.PutUtfStringArray("games", games.ToArray());
            Send(to, cmd, answer);
        }
    }
}
