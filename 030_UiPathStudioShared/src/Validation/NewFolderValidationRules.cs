/*
 * Validates a new or renamed folder the same way the file rules do, but without an extension. The
 * name and parent path are joined without trimming, compared with the original name, and checked
 * against the maximum folder path length. The directory existence check runs through the async
 * validator.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using UiPath.Studio.Shared.LocalizationResources;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.Shared.Validation
{
    public class NewFolderValidationRules : NewFileSystemItemValidationBase
    {
        public NewFolderValidationRules(IFileSystem fileSystem, IAsyncValidator asyncValidator) : base(fileSystem, asyncValidator)
        {
        }

        public NewFolderValidationRules WithArguments(string directoryNameMember, string pathMember, string initialNameMember = null)
        {
            _rule = parameters => CheckNewFolder(parameters, directoryNameMember, pathMember, initialNameMember);

            return this;
        }

        protected ValidationResult CheckDirectoryExists(string newPath, string initialPath = null)
        {
            var valid = false;

            // If the path is unchanged from the original, the folder counts as valid even though
            // it exists on disk. With no original path, every existing directory is rejected.
            if (initialPath != null && initialPath.IsPathEqual(newPath))
            {
                valid = true;
            }
            else
            {
                valid = !_fileSystem.Directory.Exists(newPath);
            }

            return new ValidationResult(valid.ToValidationStatus(), ExceptionMessages.FolderAlreadyExists, ValidationSeverity.Error);
        }

        private ValidationResult CheckNewFolder(Dictionary<string, object> parameters, string directoryNameMember, string pathMember, string initialNameMember = null)
        {
            if (!TryGetFolderPath(parameters, directoryNameMember, pathMember, out var newDirectoryPath, out var folderName))
            {
                return ValidationResult.InternalErrorResult;
            }

            // Without an initial name member this returns false and both initial values stay null.
            // The same-name check then passes, and the existence check goes to the disk.
            TryGetFolderPath(parameters, initialNameMember, pathMember, out var initialPath, out var initialName);

            AddAsyncValidation(_asyncValidator, () => CheckDirectoryExists(newDirectoryPath, initialPath));

            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckSameFileOrFolder(folderName, initialName))
                .ConcatCheck(() => CheckPathTooLong(newDirectoryPath, PathValidationRules.MaxFolderPathLength));
        }
    }
}
