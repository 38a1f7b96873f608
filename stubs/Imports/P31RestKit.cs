// Stand-in for Prime31's REST kit: imported by the game but nothing of it is used, so only the namespace.
namespace P31RestKit { }
