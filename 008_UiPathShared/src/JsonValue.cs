namespace UiPath.Shared;

/// <summary>
/// A value carried as its JSON text, so that a contract can pass values whose types the other side
/// does not know (for example the debugger's flow-control actions).
/// </summary>
public sealed class JsonValue<T>
{
}
