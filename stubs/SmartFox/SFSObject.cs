// Stand-in for the SmartFoxServer 2X data object (Sfs2X.Entities.Data.SFSObject): typed values by key.
using System.Collections.Generic;

namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// Only ints, bools, strings and their arrays are held here; the real SFSObject also has long,
    /// double, nested-object and other typed accessors.
    /// </summary>
    public class SFSObject
    {
        private readonly Dictionary<string, object> data = new Dictionary<string, object>();

        public static SFSObject NewInstance() { return new SFSObject(); }

        public void PutInt(string key, int value) { data[key] = value; }
        public void PutBool(string key, bool value) { data[key] = value; }
        public void PutUtfString(string key, string value) { data[key] = value; }
        public void PutIntArray(string key, int[] value) { data[key] = value; }
        public void PutUtfStringArray(string key, string[] value) { data[key] = value; }

        public int GetInt(string key) { return (int)data[key]; }
        public bool GetBool(string key) { return (bool)data[key]; }
        public string GetUtfString(string key) { return (string)data[key]; }
        public int[] GetIntArray(string key) { return (int[])data[key]; }
        public string[] GetUtfStringArray(string key) { return (string[])data[key]; }
    }
}
