namespace UiPath.StudioCommon.ActivitiesMetadata;

/// <summary>
/// Represents the type of an argument.
/// </summary>
public enum ArgumentType
{
    /// <summary>
    /// It is an argument.
    /// </summary>
    Argument,

    /// <summary>
    /// It is a connection.
    /// </summary>
    Connection,

    /// <summary>
    /// It is a property of a connection.
    /// </summary>
    ConnectionProperty,
}
