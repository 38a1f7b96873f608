/*
 * Wraps a parsed JSON object, held as a MiniJSON IDictionary, and reads and writes it by key. Put
 * overloads insert or replace a key, and turn encodable objects into plain dictionaries and lists
 * by serializing and reparsing them. Get overloads return false or a default when the wrapper is
 * invalid or the key is absent, and convert scalars by parsing the value's ToString text. Nested
 * objects come back as wrappers over the same dictionaries or fill IJSONEntity instances, and the
 * factory-based getters choose the entity type from a "__type" field.
 */
using MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;


public class JSONWrapper : IJSONEncodable, IJSONEntity
{
    /// <summary>
    /// Null when the source text did not parse to a JSON object; IsValid reports this, and the Put
    /// overloads use data without checking it.
    /// </summary>
    public IDictionary data;

    //---------------------カスタムもろもろファクトリ定義   
    static Dictionary<string, GetDefaultEntity> factorys = new Dictionary<string, GetDefaultEntity>();

    public JSONWrapper() : this("{}") { }
    public JSONWrapper(IDictionary json) { data = json; }
    /// <summary>
    /// A JSON array or scalar also gives null data, since the as-cast keeps only dictionaries.
    /// </summary>
    public JSONWrapper(string json) { data = Json.Deserialize(json) as IDictionary; }

    // カスタムもろもろファクトリ追加
    public static void AddFactory(string key, GetDefaultEntity factory)
    {
        // Dictionary.Add throws ArgumentException when the key is already registered.
        factorys.Add(key, factory);
    }

    public bool IsValid() { return data != null; }

    // PUT--------------------------------------------------------------------------------------
    public void Put(string name, float target)
    {

        // Indexer assignment on an existing key and Add on a new one both leave name mapped to
        // target; every Put follows this pattern.
        if (data.Contains(name))
        {
            data[name] = target;
        }
        else
        {
            data.Add(name, target);
        }
    }

    public void Put(string name, long target)
    {
        if (data.Contains(name))
        {
            data[name] = target;
        }
        else
        {
            data.Add(name, target);
        }
    }

    public void Put(string name, bool target)
    {
        if (data.Contains(name))
        {
            data[name] = target;
        }
        else
        {
            data.Add(name, target);
        }
    }

    public void Put(string name, int target)
    {
        if (data.Contains(name))
        {
            data[name] = target;
        }
        else
        {
            data.Add(name, target);
        }
    }

    public void Put(string name, string target)
    {



        // A null string is ignored, so any earlier value under the key is kept.
        if (null == target) return;
        if (data.Contains(name))
        {
            data[name] = target;
        }
        else
        {
            data.Add(name, target);
        }

    }

    public void Put(string name, IJSONEncodable target)
    {

        if (null == target) return;
        if (data.Contains(name))
        {
            // Serializing and reparsing stores a plain dictionary and list tree rather than the
            // object, so later changes to target do not show here.
            data[name] = Json.Deserialize(target.ConvertToJSON());
        }
        else
        {
            data.Add(name, Json.Deserialize(target.ConvertToJSON()));
        }

    }

    public void Put<T>(string name, List<T> target) where T : IJSONEncodable
    {
        List<object> ary = new List<object>();
        foreach (T item in target)
        {
            // Each element is converted the same way, giving a List<object> that the list getters
            // can cast back.
            ary.Add(Json.Deserialize(item.ConvertToJSON()));
        }

        if (data.Contains(name))
        {
            data[name] = ary;
        }
        else
        {
            data.Add(name, ary);
        }
    }

    //-------------GET-------------------------------------------------------------------------------
    public bool Get(string name, ref bool target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;
        // Values are read through ToString, so JSON true becomes "True", which Boolean.TryParse
        // accepts; on failure TryParse sets target to false.
        return Boolean.TryParse(data[name].ToString(), out target);
    }

    public T GetEnum<T>(string name, T defaultVal)
    {
        // The stored text must equal a member name exactly, case included: "Red" matches a member
        // named Red, while "red" or a missing key gives defaultVal.
        string valueName = GetString(name, defaultVal.ToString());
        foreach (Enum i in Enum.GetValues(typeof(T)))
        {
            if (i.ToString() == valueName) return (T)Enum.Parse(typeof(T), i.ToString()); ;
        }
        return defaultVal;
    }

    public bool GetBool(string name, bool defaultVal)
    {
        bool target = defaultVal;
        // Resetting is needed because a failed TryParse has already overwritten target with false.
        if (!Get(name, ref target))
            target = defaultVal;
        return target;
    }

    public bool Get(string name, ref string target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;
        // A present null value yields null and true, so GetString returns null rather than
        // defaultVal; a number such as 5 becomes "5".
        target = data[name] == null ? null : StringExtensions.DecodeHtmlChars(data[name].ToString());
        return true;
    }

    public string GetString(string name, string defaultVal)
    {
        string target = defaultVal;
        if (!Get(name, ref target))
            target = defaultVal;
        return target;
    }

    public bool Get(string name, ref int target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;
        // MiniJSON stores integers as long and fractions as double, so 7 parses, but 7.5 or a
        // value beyond the Int32 range fails and leaves target at 0.
        return Int32.TryParse(data[name].ToString(), out target);
    }

    public int GetInt(string name, int defaultVal)
    {
        int target = defaultVal;
        if (!Get(name, ref target))
            target = defaultVal;
        return target;
    }

    public bool Get(string name, ref long target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;
        return Int64.TryParse(data[name].ToString(), out target);
    }

    public long GetLong(string name, long defaultVal)
    {
        long target = defaultVal;
        if (!Get(name, ref target))
            target = defaultVal;
        return target;
    }

    public bool Get(string name, ref double target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;
        return double.TryParse(data[name].ToString(), out target);
    }

    public bool Get(string name, ref float target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        return float.TryParse(data[name].ToString(), out target);
    }

    public float GetFloat(string name, float defaultVal)
    {
        float target = defaultVal;
        if (!Get(name, ref target))
            target = defaultVal;
        return target;
    }

    public bool Get(string name, ref List<JSONWrapper> target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        // The cast throws InvalidCastException when the value is not a JSON array; elements that
        // are not objects become wrappers whose IsValid is false.
        List<object> listObj = (List<object>)data[name];
        target = new List<JSONWrapper>();

        for (int i = 0; i < listObj.Count; i++)
        {
            target.Add(new JSONWrapper(listObj[i] as IDictionary));
        }
        return true;
    }
    public bool Get(string name, ref List<string> target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        List<object> listObj = (List<object>)data[name];
        target = new List<string>();

        for (int i = 0; i < listObj.Count; i++)
        {
            // Unlike the scalar getters, the list readers throw instead of returning false on a
            // wrongly typed element: the string cast here, int.Parse and float.Parse below.
            target.Add((string)listObj[i]);
        }
        return true;
    }

    public bool Get(string name, ref List<int> target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        List<object> listObj = (List<object>)data[name];
        target = new List<int>();

        for (int i = 0; i < listObj.Count; i++)
        {
            target.Add(int.Parse(listObj[i].ToString()));
        }
        return true;
    }

    public bool Get(string name, ref List<float> target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        List<object> listObj = (List<object>)data[name];
        target = new List<float>();

        for (int i = 0; i < listObj.Count; i++)
        {
            target.Add(float.Parse(listObj[i].ToString()));
        }
        return true;
    }

    public bool Get(string name, ref JSONWrapper target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        // The new wrapper shares the nested dictionary, so Put on it also changes this wrapper's
        // data.
        target = new JSONWrapper((IDictionary)data[name]);
        return true;
    }

    public bool Get<T>(string name, ref T target) where T : IJSONEntity
    {
        JSONWrapper json = null;
        if (!Get(name, ref json))
            return false;
        target.PopulateFromJSON(json);
        return true;
    }

    public bool Get<T>(string name, T target) where T : IJSONEntity
    {
        JSONWrapper json = null;
        if (!Get(name, ref json))
            return false;
        target.PopulateFromJSON(json);
        return true;
    }

    public T Get<T>(string name) where T : IJSONEntity, new()
    {
        JSONWrapper json = null;
        // Returns default(T), null for classes, when the key is absent; otherwise a new T is
        // built.
        if (!Get(name, ref json))
            return default(T);
        T target = new T();
        target.PopulateFromJSON(json);

        return target;
    }

    public bool Get<T>(string name, ref List<T> target) where T : IJSONEntity, new()
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        List<JSONWrapper> ary = new List<JSONWrapper>();
        if (Get(name, ref ary))
        {
            for (int i = 0; i < ary.Count; i++)
            {
                T element = new T();
                element.PopulateFromJSON(ary[i]);
                // Elements are appended, so target must be non-null and its earlier contents stay.
                target.Add(element);
            }
            return true;
        }
        return false;
    }

    public IJSONEntity[] Get(string name, Type t)
    {
        if (!IsValid() || !data.Contains(name))
            return null;

        List<JSONWrapper> ary = new List<JSONWrapper>();
        if (Get(name, ref ary))
        {
            int count = ary.Count;
            // The as-cast relies on array covariance: t must be a reference type implementing
            // IJSONEntity, with a public parameterless constructor for Activator.CreateInstance.
            IJSONEntity[] retArray = Array.CreateInstance(t, count) as IJSONEntity[];
            for (int i = 0; i < count; i++)
            {
                retArray[i] = Activator.CreateInstance(t) as IJSONEntity;
                retArray[i].PopulateFromJSON(ary[i]);
            }

            return retArray;
        }
        return null;
    }

    public bool Get(string name, ref IJSONEntity[] target)
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        List<JSONWrapper> ary = new List<JSONWrapper>();
        if (Get(name, ref ary))
        {
            int count = ary.Count;
            // Lengths must match exactly; on a mismatch no element is touched and false is
            // returned.
            if (count == target.Length)
            {
                for (int i = 0; i < count; i++)
                {
                    target[i].PopulateFromJSON(ary[i]);
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    public bool Get<T>(string name, ref T[] target) where T : IJSONEntity, new()
    {
        if (!IsValid() || !data.Contains(name))
            return false;

        List<JSONWrapper> ary = new List<JSONWrapper>();
        if (Get(name, ref ary))
        {
            for (int i = 0; i < ary.Count; i++)
            {
                // Existing elements are filled in order, so target needs at least as many non-null
                // entries as the JSON list has items.
                T element = target[i];
                element.PopulateFromJSON(ary[i]);
            }
            return true;
        }
        return false;

    }

    // JSON MODEL定義
    private IDictionary GetObject(string key)
    {
        if (!IsValid() || !data.Contains(key))
            return null;
        return (IDictionary)data[key];
    }

    private List<object> GetList(string key)
    {
        if (!IsValid() || !data.Contains(key))
            return null;
        return (List<object>)data[key];
    }

    private string GetCustomType(IDictionary obj)
    {
        // "__type" selects the factory; an object without it gives null.
        return obj.Contains("__type") ? (string)obj["__type"] : null;
    }

    public T Get<T>(string name, Dictionary<string, GetDefaultEntity> factorys) where T : IJSONEntity
    {
        if (!IsValid() || !data.Contains(name))
            return default(T);

        IDictionary obj = GetObject(name);
        if (null == obj)
        {
            return default(T);
        }
        // The lookup uses the dictionary passed in, not the static one filled by AddFactory.
        return ToCustomeType<T>(obj, factorys);
    }

    T ToCustomeType<T>(IDictionary obj, Dictionary<string, GetDefaultEntity> factorys) where T : IJSONEntity
    {
        // A missing "__type" maps to the empty-string key; {"__type":"Sword"} calls the factory
        // registered as "Sword", fills its result from obj, and casts it to T, which throws if the
        // factory returned another type.
        string type = GetCustomType(obj) ?? string.Empty;
        GetDefaultEntity factory = factorys.ContainsKey(type) ? factorys[type] : null;
        if (null == factory)
            return default(T);

        IJSONEntity ret = factory();
        ret.PopulateFromJSON(new JSONWrapper(obj));
        return (T)ret;
    }

    public List<T> GetList<T>(string name, Dictionary<string, GetDefaultEntity> factorys) where T : IJSONEntity
    {
        if (!IsValid() || !data.Contains(name))
            return null;

        List<object> array = GetList(name);
        if (null == array)
        {
            return null;
        }

        List<T> ret = new List<T>();
        for (int cnt = 0; cnt < array.Count; ++cnt)
        {
            T item = ToCustomeType<T>((IDictionary)array[cnt], factorys);
            // Items with no matching factory come back as default(T) and are dropped, so three
            // items with one unknown type give a list of two.
            if (null != item)
                ret.Add(item);
        }
        return ret;
    }


    public override string ToString() { return Json.Serialize(data); }
    /// <summary>
    /// Serializes one string as a quoted, escaped JSON literal.
    /// </summary>
    public static string JSONEncode(String target) { return Json.Serialize(target); }
    //IJSONEntity
    public string ConvertToJSON() { return ToString(); }
    public void PopulateFromJSON(JSONWrapper json) { this.data = json.data; }

    /// <summary>
    /// Lets JSON text be assigned where a JSONWrapper is expected, parsing it through the string
    /// constructor.
    /// </summary>
    static public implicit operator JSONWrapper(string json) { return new JSONWrapper(json); }


    public delegate IJSONEntity GetDefaultEntity();
}
