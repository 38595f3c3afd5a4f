namespace UiPath.ActivitiesMetadata
{
    /// <summary>
    /// The metadata of one activity as the web designer's backend stores it per workflow
    /// (021 IActivityMetadataService saves, loads, adds, updates and removes it by activity id).
    /// </summary>
    public class BackendActivityMetadataDto
    {
    }
}
