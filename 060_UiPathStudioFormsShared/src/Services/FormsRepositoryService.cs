using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Studio.Forms.Shared.Services.Interfaces;

namespace UiPath.Studio.Forms.Shared.Services;

public sealed class FormsRepositoryService : IFormsRepository
{
    private readonly FormsFolderSource.Factory _folderSourceFactory;
    private readonly List<FormsFolderSource> _folders = new();

    /// <param name="watchFolders">The designer watches its folders for changes; a pack passes false.</param>
    public FormsRepositoryService(FormsFolderSource.Factory folderSourceFactory, bool watchFolders)
    {
        _folderSourceFactory = folderSourceFactory;
    }

    public IReadOnlyCollection<FormsFolderSource> Folders => _folders;

    /// <summary>Adds the project's folder and the folders of its packages (id, folder) that exist.</summary>
    public void AddProjectFolder(IWorkflowProject project, IEnumerable<(string, string)> packages, IFileSystem fileSystem)
    {
        _folders.Add(_folderSourceFactory(project.ProjectDirectory));
        foreach (var (_, folder) in packages ?? [])
        {
            if (!string.IsNullOrEmpty(folder) && fileSystem.Directory.Exists(folder))
            {
                _folders.Add(_folderSourceFactory(folder));
            }
        }
    }
}
