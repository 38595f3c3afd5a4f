/*
 * Copies a template folder to the template's destination, skipping directories named ".local" and
 * files named "project.json". It then clears the read-only attribute on everything under the
 * destination, so that copied files can be edited.
 */
using System.IO;
using System.IO.Abstractions;
using UiPath.Studio.App.FileSystem;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.FileSystem;
using UiPath.Studio.Shared;

namespace UiPath.Studio.Workflow.Shared.Project.Templates.CopyStrategies
{
    public class ProjectTemplateCopyStrategy : IProjectTemplateCopyStrategy
    {
        public void Copy(IExtendedFileSystem fileSystem, IProjectTemplate temptate, string projectTemplatePath)
        {
            fileSystem.DirectoryCopy(projectTemplatePath, temptate.Destination, IsDirectoryFiltered, IsFileFiltered, false);

            fileSystem.DirectoryInfo.New(temptate.Destination).ClearFlagRecursively(FileAttributes.ReadOnly);
        }
        
        /// <summary>
        /// Virtual so derived strategies can change what is skipped; the match is an exact,
        /// case-sensitive comparison of the name only.
        /// </summary>
        public virtual bool IsFileFiltered(IFileInfo fileInfo)
        {
            return fileInfo.Name == "project.json";
        }
        
        public virtual bool IsDirectoryFiltered(IDirectoryInfo directoryInfo)
        {
            return directoryInfo.Name == ".local";
        }
    }
}
