namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public partial class PackProcessor
    {
        /// <summary>
        /// Empties the project's generated content folder (in its local data folder), so the package
        /// takes only what this pack generates (package descriptor, entry points, bindings, ...).
        /// </summary>
        protected void CleanupGeneratedContent()
        {
            var directory = _project.GeneratedContentDirectory;
            if (!string.IsNullOrEmpty(directory) && _fileSystem.Directory.Exists(directory))
            {
                _fileSystem.Directory.Delete(directory, recursive: true);
            }
        }
    }
}
