/*
 * Base for rules about a new or renamed file or folder. It holds the injected file system and an
 * async validator for subclasses, and provides the shared steps. TryGetFilePath and
 * TryGetFolderPath read a name and a parent path from the parameters and build the full path. The
 * Check methods then test that path for length, sameness with the old name, and a clash with an
 * existing file or folder. A clash that differs from the initial name only in letter case is
 * allowed.
 */
using System.IO.Abstractions;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.App.Validation
{
    public class NewFileSystemItemValidationBase : AsyncValidationRule
    {
        protected readonly IFileSystem _fileSystem;

        /// <summary>
        /// Set by the constructor; not read in this class.
        /// </summary>
        protected IAsyncValidator _asyncValidator;
        public NewFileSystemItemValidationBase(IFileSystem fileSystem,IAsyncValidator asyncValidator)
        {
            _fileSystem = fileSystem;
            _asyncValidator = asyncValidator;
        }

        protected string BuildFilePath(string fileName, string path, string extension)
        {
            // Both parts are trimmed, so " Main " under " C:\p " becomes C:\p\Main before the
            // extension is appended.
            return _fileSystem.Path.Combine(path?.Trim(), fileName?.Trim()).AddExtension(extension);
        }

        protected string BuildFolderPath(string fileName, string path, string extension = null)
        {
            // The extension parameter is ignored; it only gives this method the same shape as
            // BuildFilePath, so either can be passed to TryGetFileOrFolderPath.
            return _fileSystem.Path.Combine(path, fileName);
        }

        protected static ValidationResult CheckPathTooLong(string newPath, int maxPathLength, string propertyDisplayName)
        {
            // A null path makes the lifted comparison false, which gives an invalid result. With
            // maxPathLength 260, a 261-character path fails and a 260-character one passes.
            return new ValidationResult(
                (newPath?.Length <= maxPathLength).ToValidationStatus(),
                string.Format(LocalizationResources.ExceptionMessages.ValidationError_MaximumLength, propertyDisplayName, maxPathLength),
                ValidationSeverity.Error);
        }

        protected ValidationResult CheckSameFileOrFolder(string newFileName, string oldFileName, string propertyDisplayName)
        {
            // Compared ordinally. A null old name, as for a new item, always passes.
            return new ValidationResult(
                (oldFileName == null || oldFileName != newFileName).ToValidationStatus(),
                string.Format(LocalizationResources.ExceptionMessages.ValidationError_SameFileOrFolderName, propertyDisplayName),
                ValidationSeverity.Error);
        }

        protected ValidationResult CheckFileOrFolderPathAlreadyExists(string newPath, string initialName, string propertyDisplayName)
        {
            if (newPath is null)
            {
                return new ValidationResult(
                    false.ToValidationStatus(),
                    string.Format(LocalizationResources.ExceptionMessages.ValidationError_InvalidFileName, propertyDisplayName),
                    ValidationSeverity.Error);
            }

            // The file test returns first, so a folder clash is reported only when no file clash
            // was found. The rename test compares the initial name with the name without its
            // extension. With initial "Main" and path ...\main.xaml, "main" matches "Main" only
            // when case is ignored, so the check passes even if the file exists.
            var isValidFileName = IsOldFileOrFolderRenamed(initialName, System.IO.Path.GetFileNameWithoutExtension(newPath)) || !_fileSystem.File.Exists(newPath) ;
            if (!isValidFileName)
            {
                return new ValidationResult(
                    isValidFileName.ToValidationStatus(),
                    string.Format(LocalizationResources.ExceptionMessages.FileAlreadyExists, propertyDisplayName),
                    ValidationSeverity.Error);
            }

            // The folder test compares the initial name with the full last segment, extension
            // included.
            var isValidFolderName = IsOldFileOrFolderRenamed(initialName, System.IO.Path.GetFileName(newPath)) || !_fileSystem.Directory.Exists(newPath);
            return new ValidationResult(
                isValidFolderName.ToValidationStatus(),
                string.Format(LocalizationResources.ExceptionMessages.FolderAlreadyExists, propertyDisplayName),
                ValidationSeverity.Error);
        }

        protected bool TryGetFilePath(Dictionary<string, object?> parameters, string fileNameMember, string pathMember, string extensionMember, out string filePath, out string fileName)
        {
            return TryGetFileOrFolderPath(parameters, BuildFilePath, fileNameMember, pathMember, extensionMember, out filePath, out fileName);
        }

        protected bool TryGetFolderPath(Dictionary<string, object?> parameters, string directoryNameMember, string pathMember, out string directoryPath, out string folderName)
        {
            return TryGetFileOrFolderPath(parameters, BuildFolderPath, directoryNameMember, pathMember, null, out directoryPath, out folderName);
        }

        private static bool TryGetFileOrFolderPath(Dictionary<string, object?> parameters, Func<string, string, string, string> buildPath, string fileNameMember, string pathMember, string extensionMember, out string newPath, out string fileName)
        {
            newPath = null;
            // The name and the parent path must both be readable. The extension is optional, and
            // the result of reading it is ignored.
            if (!TryGetMemberValue(parameters, fileNameMember, out fileName) || !TryGetMemberValue(parameters, pathMember, out string path))
                return false;
            TryGetMemberValue(parameters, extensionMember, out string extension);

            // An empty parent path or name gives false, with newPath left null.
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(fileName))
                return false;

            try
            {
                newPath = buildPath(fileName, path, extension);
            }
            catch
            {
                return false;
            }

            return true;
        }

        private static bool IsOldFileOrFolderRenamed(string oldName, string newName)
        {
            // True only when the names differ ordinally but match when case is ignored. "Data" to
            // "data" counts, while "Data" to "Data2" and "Data" to "Data" do not.
            return newName != oldName && newName.Equals(oldName, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
