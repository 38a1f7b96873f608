// Stand-in for the SmartFoxServer 2X client requests (Sfs2X.Requests): log in to a zone, and a command
// with its parameters for the zone's extension (the game's server code).
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
    public interface IRequest
    {
    }

    public class LoginRequest : IRequest
    {
        public readonly string userName;
        public readonly string zoneName;

        public LoginRequest(string userName, string password, string zoneName)
        {
            this.userName = userName;
            this.zoneName = zoneName;
        }
    }

    public class ExtensionRequest : IRequest
    {
        public readonly string cmd;
        public readonly SFSObject parameters;

        public ExtensionRequest(string extCmd, SFSObject parameters)
        {
            cmd = extCmd;
            this.parameters = parameters;
        }
    }
}
