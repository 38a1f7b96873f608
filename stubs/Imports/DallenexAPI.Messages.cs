// Stand-in for the Dallenex client's messages: imported by the game but nothing of it is used, so only the namespace.
namespace DallenexAPI.Messages { }
