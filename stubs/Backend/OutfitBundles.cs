// Stand-in for the server that hosts the outfit bundles a monkey's settings entry points at (its url):
// GET /outfits/<platform>/<file> answers with that file under outfits/ in the backend's data folder, a
// pack in the data form of the game's Resources/Outfits; one the server doesn't hold is 404.
using System.IO;

public static class OutfitBundles
{
    public static void Register()
    {
        Backend.Route("outfits/", (request, body) =>
        {
            string file = Path.Combine(Backend.dataFolder, request.Url.AbsolutePath.TrimStart('/'));
            return File.Exists(file) ? (200, File.ReadAllText(file)) : (404, "no such bundle");
        });
    }
}
