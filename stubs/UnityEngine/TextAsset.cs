// Stand-in for Unity's TextAsset: the text of a data file under Resources/, loaded with
// Resources.Load(path, typeof(TextAsset)). %NAME% in it stands for the machine's environment variable
// NAME, so the shipped settings name the backend's port (BACKEND_PORT).
using System.IO;

namespace UnityEngine
{
    public sealed class TextAsset : Object
    {
        readonly string content;

        TextAsset(string name, string content)
        {
            this.name = name;
            this.content = content;
        }

        public string text { get { return content; } }

        internal static TextAsset Load(string path)
        {
            string file = Path.Combine(Engine.resourcesPath, path + ".json");
            return File.Exists(file) ? new TextAsset(Path.GetFileName(path), System.Environment.ExpandEnvironmentVariables(File.ReadAllText(file))) : null;
        }
    }
}
