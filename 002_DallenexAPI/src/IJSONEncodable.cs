/// <summary>
/// Contract for types that turn themselves into a JSON string.
/// </summary>
public interface IJSONEncodable {
    string ConvertToJSON();
}
