// Stand-in for the game server: one game room. It starts when its four seats are taken or its wait is
// over, filling the empty seats with computer players; it deals the first rows, collects a move from
// every user each turn (telling its users of each move it gets), picks the computer players' moves and
// sends them all out with the next row and the turn's battle-off dice. A tournament's user who is out
// gets its result (TournamentResult).
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;

namespace Sfs2X
{
    internal class Room
    {
        public const int SEATS = 4;
        public const int HEALTH = 100;
        public const int WIDTH = 13;
        public const int HEIGHT = 6;
        public const int START_ROWS = 3;
        public const int RANGE = 2;
        public const float TOURNAMENT_WAIT = 3f;
        public const float CUSTOM_WAIT = 10f;
        private static readonly int[,] START = { { 0, 4 }, { 4, 5 }, { 8, 5 }, { 12, 4 } };

        public readonly int id;
        public readonly bool isCustom;
        public readonly ServerPlayer host;
        public readonly List<ServerPlayer> seats = new List<ServerPlayer>();
        public bool inPlay;

        private float startAt;
        private readonly List<ServerPlayer> finished = new List<ServerPlayer>();
        private readonly Dictionary<string, int> wins = new Dictionary<string, int>();

        public Room(int id, bool isCustom, ServerPlayer host)
        {
            this.id = id;
            this.isCustom = isCustom;
            this.host = host;
        }

        public bool IsOpen()
        {
            return !inPlay && seats.Count < SEATS;
        }

        public void Seat(ServerPlayer p)
        {
            if (seats.Count == 0) startAt = Time.realtimeSinceStartup + (isCustom ? CUSTOM_WAIT : TOURNAMENT_WAIT);
            p.room = this;
            p.hasLeft = false;
            p.hasMoved = false;
            seats.Add(p);
            SFSObject answer = SFSObject.NewInstance();
            answer.PutInt("gameId", id);
            GameServer.Send(p, "joined", answer);
            if (seats.Count == SEATS) Start();
        }

        public void Tick(float now)
        {
            if (!inPlay && seats.Count > 0 && now >= startAt) Start();
        }

        private void Start()
        {
            while (seats.Count < SEATS)
            {
                int botId = GameServer.NextId();
                seats.Add(new ServerPlayer { id = botId, name = "Bot" + botId, presName = "Bot" + botId, charData = Random.Range(0, 5).ToString() });
            }
            string[] players = new string[SEATS];
            for (int i = 0; i < SEATS; i++)
            {
                seats[i].x = START[i, 0];
                seats[i].y = START[i, 1];
                players[i] = seats[i].ToString();
            }
            inPlay = true;
            SFSObject answer = SFSObject.NewInstance();
            answer.PutUtfStringArray("players", players);
            answer.PutIntArray("tiles", Deal(WIDTH * START_ROWS));
            SendAll("start", answer);
        }

        public void Move(ServerPlayer p, int x, int y)
        {
            if (!inPlay || !seats.Contains(p)) return;
            p.moveX = x;
            p.moveY = y;
            p.hasMoved = true;
            SFSObject notice = SFSObject.NewInstance();
            notice.PutInt("userId", p.id);
            SendAll("moved", notice);
            TryTurn();
        }

        /// <summary>
        /// Once every user still in the game has moved: "userId,x,y" a player ("userId" for one who
        /// left), the next row, and a die for each player still in ("userId,roll", 0 to 5), the one it
        /// battles off with if it shares a tile.
        /// </summary>
        private void TryTurn()
        {
            if (seats.Exists(s => s.client != null && !s.hasLeft && !s.hasMoved)) return;
            List<string> moves = new List<string>();
            List<string> rolls = new List<string>();
            foreach (ServerPlayer s in seats.ToArray())
            {
                if (s.hasLeft)
                {
                    moves.Add(s.id.ToString());
                    seats.Remove(s);
                    continue;
                }
                if (s.client == null)
                {
                    do
                    {
                        s.moveX = Random.Range(-RANGE, RANGE + 1);
                        s.moveY = Random.Range(-RANGE, RANGE + 1);
                    } while (!IsOnBoard(s.x + s.moveX, s.y + s.moveY));
                }
                else if (!IsOnBoard(s.x + s.moveX, s.y + s.moveY))
                {
                    s.moveX = s.moveY = 0;
                }
                s.x += s.moveX;
                s.y += s.moveY;
                s.hasMoved = false;
                moves.Add(s.id + "," + s.moveX + "," + s.moveY);
                rolls.Add(s.id + "," + Random.Range(0, 6));
            }
            SFSObject answer = SFSObject.NewInstance();
            answer.PutUtfStringArray("moves", moves.ToArray());
            answer.PutIntArray("row", Deal(WIDTH));
            answer.PutUtfStringArray("rolls", rolls.ToArray());
            SendAll("moves", answer);
        }

        private void SendAll(string cmd, SFSObject answer)
        {
            foreach (ServerPlayer p in seats)
            {
                if (p.client != null) GameServer.Send(p, cmd, answer);
            }
        }

        public void Leave(ServerPlayer p)
        {
            p.room = null;
            if (inPlay && seats.Contains(p))
            {
                p.hasLeft = true;
                TryTurn();
            }
            else
            {
                seats.Remove(p);
            }
            if (!isCustom ? !seats.Exists(s => s.client != null && !s.hasLeft) : p == host) GameServer.Close(this);
        }

        /// <summary>
        /// A user is out with the placings seen ("name,pos") and its kills and damage. In a tournament
        /// it gets its result at once, and the room closes when the last user is out. In a custom game,
        /// when the last is, the round is scored from the last placings and every one gets
        /// "name,pos,wins", wins counted over the room's rounds; the room then waits for its players to
        /// join again.
        /// </summary>
        public void Finish(ServerPlayer p, string[] placings, int kills, int damage)
        {
            if (!inPlay || !seats.Contains(p)) return;
            finished.Add(p);
            p.hasLeft = true;
            if (!isCustom) GameServer.Send(p, "result", TournamentResult.For(p, seats, placings, kills, damage));
            if (seats.Exists(s => s.client != null && !s.hasLeft))
            {
                TryTurn();
                return;
            }
            if (!isCustom)
            {
                GameServer.Close(this);
                return;
            }
            string[] results = new string[placings.Length];
            for (int i = 0; i < placings.Length; i++)
            {
                string[] placing = placings[i].Split(',');
                int count;
                wins.TryGetValue(placing[0], out count);
                if (placing[1] == "1") count++;
                wins[placing[0]] = count;
                results[i] = placings[i] + "," + count;
            }
            SFSObject answer = SFSObject.NewInstance();
            answer.PutUtfStringArray("results", results);
            foreach (ServerPlayer f in finished) GameServer.Send(f, "results", answer);
            finished.Clear();
            seats.Clear();
            inPlay = false;
        }

        private static bool IsOnBoard(int x, int y)
        {
            return x >= 0 && x < WIDTH && y >= 1 && y < HEIGHT;
        }

        private static int[] Deal(int count)
        {
            int[] ids = new int[count];
            for (int i = 0; i < count; i++) ids[i] = GameServer.DealTile();
            return ids;
        }
    }
}
