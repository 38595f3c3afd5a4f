namespace UiPath.StudioWeb.StudioCommon.Bindings.Json;

/// <summary>
/// The possible values of the valueSource property of attributes that can have values defined.
/// </summary>
public enum ValueSource
{
    /// <summary>
    /// Uses the default value. Useful for supporting backwards-compatibility and to discard the value of the valueSource property of referenced values.
    /// </summary>
    Default = -1,

    /// <summary>
    /// Points to a property reference.
    /// </summary>
    Property = 0,

    /// <summary>
    /// Contains an actual constant.
    /// </summary>
    Constant = 1,
}
