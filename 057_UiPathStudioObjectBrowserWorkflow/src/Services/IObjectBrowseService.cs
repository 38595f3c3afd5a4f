using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.Plugin.Workflow.Contracts.ObjectBrowser.Models;

namespace UiPath.Studio.ObjectBrowser.Workflow.Services;

/// <summary>
/// Reads the object repository of a project (its <c>.objects</c> folder): the applications, their
/// versions, screens and elements.
/// </summary>
public interface IObjectBrowseService
{
    /// <summary>The object repository of the project in <paramref name="projectDirectory"/>.</summary>
    LibrarySourceModel GetSource(string projectDirectory);

    /// <summary>The monitor of the object repository of the project in <paramref name="projectDirectory"/>, one per project.</summary>
    LibrarySourceModelDirectoryMonitor GetMonitoredSource(string projectDirectory);

    /// <summary>Every object of the repository, parents before their children.</summary>
    Task<IEnumerable<ObjectModel>> GetObjectsMetadataRecursiveAsync(LibrarySourceModel source);
}
