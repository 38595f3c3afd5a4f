namespace UiPath.StudioWeb.StudioCommon;

/// <summary>
/// A global logger object for StudioCommon, available to produce telemetry for Studio.
/// </summary>
public interface IStudioCommonLogger
{
    /// <summary>
    /// Tracks exceptions.
    /// </summary>
    void TrackException(Type type, string operation, Exception exception);
}
