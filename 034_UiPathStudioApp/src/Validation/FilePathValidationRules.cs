/*
 * Validates a full file path against an injected IFileSystem, so every path and disk query goes
 * through that abstraction. CheckFilePath reads the value and runs four checks in order through
 * ConcatCheck: emptiness, invalid path characters, invalid characters in the file-name part, and
 * existence of the containing folder. The invalid-character arrays are fetched from the file
 * system once per instance and then cached.
 */
using System.IO.Abstractions;
using System.Diagnostics;

namespace UiPath.Studio.App.Validation
{
    public sealed class FilePathValidationRules
    {
        private readonly IFileSystem _fileSystem;

        /// <summary>
        /// Filled lazily by the two properties below; null until first use.
        /// </summary>
        private char[] _invalidPathCharacters;
        private char[] _invalidFileNameCharacters;

        private char[] InvalidPathCharacters => _invalidPathCharacters ??= _fileSystem.Path.GetInvalidPathChars();
        private char[] InvalidFileNameCharacters => _invalidFileNameCharacters ??= _fileSystem.Path.GetInvalidFileNameChars();

        public FilePathValidationRules(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public ValidationRule GetRules(string propertyName, string propertyDisplayName)
        {
            return new ValidationRule(parameters => CheckFilePath(parameters, propertyName, propertyDisplayName));
        }

        private ValidationResult CheckFilePath(Dictionary<string, object> parameters, string propertyName, string propertyDisplayName)
        {
            // Only a missing key is an internal error. A value that is present but not a string
            // becomes null through the as cast, and the emptiness check then reports it.
            if (!parameters.TryGetValue(propertyName, out var filePathObject))
                return ValidationResult.InternalErrorResult;

            var filePath = filePathObject as string;

            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckIsEmpty(filePath, propertyDisplayName))
                .ConcatCheck(() => CheckPathContainsInvalidCharacters(filePath, propertyDisplayName))
                .ConcatCheck(() => CheckFileNameContainsInvalidCharacters(_fileSystem.Path.GetFileName(filePath), propertyDisplayName))
                .ConcatCheck(() => CheckFolderPathExists(_fileSystem.Path.GetDirectoryName(filePath), propertyDisplayName));
        }

        private ValidationResult CheckPathContainsInvalidCharacters(string filePath, string propertyDisplayName)
        {
            // The file-name character set is checked separately because it is stricter than the
            // path set; for example, it includes the directory separators.
            var invalidChars = filePath.Where(c => InvalidPathCharacters.Contains(c));
            var isValid = !invalidChars.Any();
            var errorMessage = string.Format(LocalizationResources.ExceptionMessages.ValidationError_InvalidCharacters, propertyDisplayName, string.Join(string.Empty, invalidChars));
            return new ValidationResult(isValid.ToValidationStatus(), errorMessage, ValidationSeverity.Error);
        }

        private ValidationResult CheckFileNameContainsInvalidCharacters(string fileName, string propertyDisplayName)
        {
            var invalidChars = fileName.Where(c => InvalidFileNameCharacters.Contains(c));
            var isValid = !invalidChars.Any();
            var errorMessage = string.Format(LocalizationResources.ExceptionMessages.ValidationError_InvalidCharacters, propertyDisplayName, string.Join(string.Empty, invalidChars));
            return new ValidationResult(isValid.ToValidationStatus(), errorMessage, ValidationSeverity.Error);
        }

        private ValidationResult CheckIsEmpty(string fileName, string propertyDisplayName)
        {
            return new ValidationResult(
                (!string.IsNullOrEmpty(fileName)).ToValidationStatus(),
                string.Format(LocalizationResources.ExceptionMessages.ValidationError_Required, propertyDisplayName),
                ValidationSeverity.Error);
        }

        private ValidationResult CheckFolderPathExists(string path, string propertyDisplayName)
        {
            bool doesPathExist;
            try
            {
                // A null or empty directory counts as existing. A bare name such as "b.txt", whose
                // directory part is empty, therefore passes.
                doesPathExist = string.IsNullOrEmpty(path) || _fileSystem.Directory.Exists(path);
            }
            catch (Exception ex)
            {
                // Any exception from the directory query is written to the trace and the folder is
                // reported as missing.
                Trace.TraceError(ex.ToString());
                doesPathExist = false;
            }

            return new ValidationResult(doesPathExist.ToValidationStatus(), string.Format(LocalizationResources.ExceptionMessages.ValdiationError_PathDoesNotExist, propertyDisplayName), ValidationSeverity.Error);
        }
    }
}
