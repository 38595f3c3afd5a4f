namespace UiPath.Studio.App.Profile;

public interface IProfileSnapshotService
{
    /// <summary>
    /// Collect information about the user's current profile
    /// </summary>
    StudioProfileSnapshot CreateCurrentProfileSnapshot();
}
