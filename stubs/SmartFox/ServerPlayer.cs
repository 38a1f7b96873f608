// Stand-in for the game server: one seat in a room, a logged-in user (client set) or a computer player.
using Sfs2X.Entities.Data;

namespace Sfs2X
{
    internal class ServerPlayer
    {
        public int id;
        public string name;
        public string presName;
        public string charData;
        public bool isGuest = true;
        public int won;
        public int lost;
        public int points;
        public SmartFox client;
        public Room room;

        public int x;
        public int y;
        public bool hasMoved;
        public bool hasLeft;
        public int moveX;
        public int moveY;

        public void SetDetails(SFSObject p)
        {
            presName = p.GetUtfString("presName");
            charData = p.GetUtfString("char");
            isGuest = p.GetBool("guest");
            won = p.GetInt("won");
            lost = p.GetInt("lost");
            points = p.GetInt("points");
        }

        /// <summary>"userId,username,presName,x,y,health,won,lost,char!data,guest (0 = guest),points"</summary>
        public override string ToString()
        {
            return id + "," + name + "," + presName + "," + x + "," + y + "," + Room.HEALTH + "," + won + "," + lost + "," + charData + "," + (isGuest ? "0" : "1") + "," + points;
        }
    }
}
