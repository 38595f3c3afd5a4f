/*
 * Shared helpers for rules that validate a new file, folder or project. They pull a name and a
 * parent path out of a parameter dictionary, join them through the injected IFileSystem, and build
 * the common too-long and same-name results. Derived classes set the rule and call TryGetFilePath
 * or TryGetFolderPath. Both route through TryGetFileOrFolderPath, each with a different
 * path-building delegate. The async validator is stored for derived classes to pass to
 * AddAsyncValidation.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using UiPath.Studio.Shared.LocalizationResources;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.Shared.Validation
{
    public class NewFileSystemItemValidationBase : AsyncValidationRule
    {
        protected readonly IFileSystem _fileSystem;
        protected IAsyncValidator _asyncValidator;

        public NewFileSystemItemValidationBase(IFileSystem fileSystem, IAsyncValidator asyncValidator)
        {
            _fileSystem = fileSystem;
            _asyncValidator = asyncValidator;
        }

        protected string BuildFilePath(string fileName, string path, string extension)
        {
            // Both parts are trimmed before they are joined, so surrounding spaces never reach the
            // combined path before the extension is applied.
            return _fileSystem.Path.Combine(path?.Trim(), fileName?.Trim()).AddExtension(extension);
        }

        protected string BuildFolderPath(string fileName, string path, string extension = null)
        {
            // Nothing is trimmed here, unlike BuildFilePath. The signature matches BuildFilePath
            // so that either method can be passed as the buildPath delegate.
            return _fileSystem.Path.Combine(path, fileName);
        }

        protected static ValidationResult CheckPathTooLong(string newPath, int maxPathLength)
        {
            // The limit is inclusive: a path of exactly maxPathLength characters passes.
            var valid = newPath.Length <= maxPathLength;
            var message = string.Format(ExceptionMessages.PathIsTooLongError, maxPathLength);

            return new ValidationResult(valid.ToValidationStatus(), message, ValidationSeverity.Error);
        }

        protected ValidationResult CheckSameFileOrFolder(string newFileName, string oldFileName)
        {
            // Passes when there is no original name. The comparison is ordinal and case-sensitive,
            // so changing Main to main is not flagged by this check.
            var valid = oldFileName == null || oldFileName != newFileName;

            return new ValidationResult(valid.ToValidationStatus(), ExceptionMessages.SameFileOrFolderName, ValidationSeverity.Error);
        }

        protected bool TryGetFilePath(Dictionary<string, object> parameters, string fileNameMember, string pathMember,
                                             string extensionMember, out string filePath, out string fileName)
        {
            return TryGetFileOrFolderPath(parameters, BuildFilePath, fileNameMember, pathMember, extensionMember, out filePath, out fileName);
        }

        protected bool TryGetFolderPath(Dictionary<string, object> parameters, string directoryNameMember, string pathMember,
                                        out string directoryPath, out string folderName)
        {
            return TryGetFileOrFolderPath(parameters, BuildFolderPath, directoryNameMember, pathMember, null, out directoryPath, out folderName);
        }

        protected static bool TryGetMemberValue(Dictionary<string, object> parameters, string memberName, out string memberValue)
        {
            // Returns false for a null key or a missing entry. A present entry that is not a
            // string still returns true with a null value, which callers must handle.
            memberValue = null;

            if (memberName == null)
            {
                return false;
            }

            if (!parameters.TryGetValue(memberName, out var value))
            {
                return false;
            }

            memberValue = value as string;

            return true;
        }

        private static bool TryGetFileOrFolderPath(Dictionary<string, object> parameters, System.Func<string, string, string, string> buildPath,
                                                   string fileNameMember, string pathMember, string extensionMember, out string newPath, out string fileName)
        {
            newPath = null;

            // The name and path members are required; if either is missing, the whole lookup
            // fails.
            if (!TryGetMemberValue(parameters, fileNameMember, out fileName) || !TryGetMemberValue(parameters, pathMember, out var path))
            {
                return false;
            }

            // The extension is optional, so this result is ignored; a missing extension member
            // leaves extension null.
            TryGetMemberValue(parameters, extensionMember, out var extension);

            // Empty strings are rejected here before any path is built, as are non-string values
            // that TryGetMemberValue turned into null.
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            try
            {
                newPath = buildPath.Invoke(fileName, path, extension);
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
