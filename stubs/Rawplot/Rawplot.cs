// Stand-in for the Rawplot analytics SDK: nothing is sent; each call is logged with the item's ids
// and parameters.
using System;
using System.Reflection;

public static class Rawplot
{
    public static void Init()
    {
        Console.WriteLine("[Rawplot] Init");
    }

    /// <summary>Takes the game's tracking item (RawplotItem) and logs its public fields.</summary>
    public static void Track(object item)
    {
        if (item == null) return;
        string line = "[Rawplot] Track";
        foreach (FieldInfo f in item.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            line += " " + f.Name + "=" + f.GetValue(item);
        Console.WriteLine(line);
    }
}
