/// <summary>
/// JSON-populated criterion that can be invoked with Call and tested with IsMet.
/// </summary>
public interface ICriteria : IJSONEntity {
    void Call();
    bool IsMet();
}
