// Stand-in for the Soomla profile SDK: imported by the game but nothing of it is used, so only the namespace.
namespace Soomla.Profile { }
