/// <summary>
/// Handler contract that takes an AlertDefinition through its HandleAlert method.
/// </summary>
public interface IAlertHandler {
    void HandleAlert(AlertDefinition definition);
}
