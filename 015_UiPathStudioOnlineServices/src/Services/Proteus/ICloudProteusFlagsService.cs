/*
 * Gives Proteus flag values by key or all at once, starts updates, lets callers await an update,
 * and signals value changes. ProteusValueType has no access modifier, so it is internal.
 */
namespace UiPath.Studio.OnlineServices.Services.Proteus;

public interface ICloudProteusFlagsService
{
    event EventHandler OnAvailableValuesChanged;
    IReadOnlyCollection<ProteusFlagValue> GetAllFlags();
    ProteusFlagValue GetValue(string key);
    void Update();
    Task WaitActiveUpdate(CancellationToken ct);
}

enum ProteusValueType
{
    Bool,
    String,
    Int,
    Float,
}
