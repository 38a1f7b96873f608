/// <summary>
/// Contract for types that fill their own fields from a JSONWrapper.
/// </summary>
public interface IJSONEntity {
    void PopulateFromJSON(JSONWrapper json);
}
