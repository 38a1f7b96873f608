// Stand-in for the Glu SDK: imported by the game but nothing of it is used, so only the namespace.
namespace Glu { }
