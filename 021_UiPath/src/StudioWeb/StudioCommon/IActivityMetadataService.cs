namespace UiPath.StudioWeb.StudioCommon;

using System.Reflection;
using UiPath.ActivitiesMetadata;
using UiPath.Studio.ActivitiesInformation;

/// <summary>
/// Keep and compute the metadata for an activity. Adds metadata to the activity type.
/// Similar to an ActivityDescriptor.
/// </summary>
public interface IActivityMetadataService
{
    /// <summary>
    /// Loads the activity metadata from the designer.
    /// </summary>
    Task<bool> LoadActivitiesMetadataAsync();

    /// <summary>
    /// Gets the information about an activity type.
    /// Returns null if the information is not present.
    /// </summary>
    BackendActivityMetadataDto GetActivityMetadata(string activityIdRef);

    /// <summary>
    /// Gets the information about an activity type.
    /// Returns false if the information is not present.
    /// </summary>
    bool TryGetActivityInfo(Type activityType, out ActivityInformation activityInformation);

    /// <summary>
    /// Gets the information about an activity type.
    /// Returns false if the information is not present.
    /// </summary>
    bool TryGetActivityInfo(string assemblyQualifiedName, out ActivityInformation activityInformation);

    /// <summary>
    /// Gets the information about an activity type.
    /// Returns false if the information is not present.
    /// </summary>
    bool TryGetActivityInfoById(string activityIdRef, out ActivityInformation activityInformation);

    /// <summary>
    /// Gets the information about an assembly that may contain cs activities.
    /// Returns false if there are no activities metadata.
    /// </summary>
    bool TryGetAssemblyInformation(Assembly assembly, out ActivitiesAssemblyInformation assemblyInformation);

    /// <summary>
    /// Returns a key translated according to the current UI culture, relative to the given activity assembly.
    /// </summary>
    string Translate(Type activityType, string key);

    /// <summary>
    /// Returns a key translated according to the current UI culture, relative to the given activity assembly.
    /// </summary>
    string Translate(string activityIdRef, string key);

    /// <summary>
    /// Saves the workflow activities metadata.
    /// </summary>
    Task SaveWorkflowActivitiesMetadataAsync(string projectId, string workflowId, string bearerToken, CancellationToken ct);

    /// <summary>
    /// Loads the workflow activities metadata.
    /// </summary>
    Task LoadBackendWorkflowActivitiesMetadataAsync(string projectId, string workflowId, string bearerToken, CancellationToken ct);

    /// <summary>
    /// Adds an AcitvityInformation that will be returned by <see cref="TryGetActivityInfo(string, out ActivityInformation)"/>.
    /// </summary>
    void AddPersistentActivityInfo(BackendActivityMetadataDto activityMetadata);

    /// <summary>
    /// Updates the activity based on the updateFunc.
    /// </summary>
    /// <param name="activityIdRef">The activity idRef whose metadata to update.</param>
    /// <param name="updateFunc">The method to update the metadata.</param>
    /// <returns>Whether the metadata was updated.</returns>
    bool UpdateActivityMetadata(string activityIdRef, Action<BackendActivityMetadataDto> updateFunc);

    /// <summary>
    /// Removes a persistent activity from the in-memory metadata.
    /// </summary>
    void RemovePersistentActivityInfo(string activityIdRef);

    /// <summary>
    /// Loads the metadata file located next to an assembly.
    /// </summary>
    /// <param name="assembly">The assembly.</param>
    void LoadMetadataFromFile(Assembly assembly);
}
