// Stand-in for the JungleGem library: imported by the game but nothing of it is used, so only the namespace.
namespace JungleGem { }
