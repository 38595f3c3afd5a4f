using System.Collections.Generic;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public sealed partial class PublishService
{
    /// <summary>
    /// Deletes the files written only for the compilation (generated files that were missing and
    /// the per-workflow bindings file) once it has run.
    /// </summary>
    private void Cleanup(IEnumerable<string> generatedFiles)
    {
        foreach (var file in generatedFiles)
        {
            if (this._fileSystem.File.Exists(file))
                this._fileSystem.File.Delete(file);
        }
    }
}
