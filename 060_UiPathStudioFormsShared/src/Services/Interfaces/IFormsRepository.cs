/*
 * Contract for the folders searched for forms, filled from a project's directory and its package
 * folders.
 */
using System.IO.Abstractions;
using UiPath.Project;

namespace UiPath.Studio.Forms.Shared.Services.Interfaces;

public interface IFormsRepository
{
    IReadOnlyCollection<FormsFolderSource> Folders { get; }

    void AddProjectFolder(IWorkflowProject project, IEnumerable<(string, string)> packages, IFileSystem fileSystem);
}
