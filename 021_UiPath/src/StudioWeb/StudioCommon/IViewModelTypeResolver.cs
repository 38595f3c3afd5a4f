namespace UiPath.StudioWeb.StudioCommon;

/// <summary>
/// Converts activity type to view model type.
/// </summary>
public interface IViewModelTypeResolver
{
    /// <summary>
    /// Converts activity type to view model type.
    /// </summary>
    Type Resolve(Type activityType);
}
