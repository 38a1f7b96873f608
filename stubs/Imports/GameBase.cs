// Stand-in for the GameBase library: imported by the game but nothing of it is used, so only the namespace.
namespace GameBase { }
