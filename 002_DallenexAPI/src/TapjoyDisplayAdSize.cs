using System.ComponentModel;

/// <summary>
/// In AdSizes class size is 'x' separated. The problem is that C# enums cannot have 'x' in its value.<br />
/// As a result we use the Description attribute to associate different display strings to our enum values.
/// Then in the setter we change the format from the enum to the AdSize 'x' separated format.
/// </summary>
public enum TapjoyDisplayAdSize
{
    /// <summary>
    /// Description strings must keep the lowercase 'x' form, since enum names cannot hold it.
    /// </summary>
    [Description("320x50")]
    SIZE_320X50,
    [Description("640x100")]
    SIZE_640X100,
    [Description("768x90")]
    SIZE_768X90
}
