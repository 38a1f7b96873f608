// Stand-in for DotNetZip's zlib: imported by the game but nothing of it is used, so only the namespace.
namespace Ionic.Zlib { }
