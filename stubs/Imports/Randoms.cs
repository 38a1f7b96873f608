// Stand-in for the Randoms library: imported by the game but nothing of it is used, so only the namespace.
namespace Randoms { }
