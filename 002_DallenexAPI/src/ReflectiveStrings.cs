using UnityEngine;
using System.Collections.Generic;

/*Use this class to get values from strings based on reflection
 * Any matching internal strings, eg. +USERID+ in foo_ie12_c145_+USERID+.png,
 * are replaced by the value of the delegate passed into Add
 */

public static class ReflectiveStrings
{
    public delegate string HasValue();

    /// <summary>
    /// Keys are matched as plain substrings, so every registered token is tried against every
    /// string passed to GetValue.
    /// </summary>
    private static Dictionary<string, HasValue> strings = new Dictionary<string, HasValue>();

    public static void Add(string name, HasValue target)
    {
        strings[name] = target;
    }

    public static string GetValue(string name)
    {
        foreach(string str in strings.Keys)
        {
            // Each callback runs once per call even when its token is absent, and replacements
            // apply in dictionary order.
            name = name.Replace(str, strings[str]());
        }

        return name;
    }
}
