/*
 * Validates a new or renamed file from a name, a parent path and an extension held in the
 * parameter dictionary. WithArguments stores the rule and returns this for chaining. When the rule
 * runs, the same-name and length results are returned directly, while the on-disk existence check
 * is registered with the async validator.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using UiPath.Studio.Shared.LocalizationResources;

namespace UiPath.Studio.Shared.Validation
{
    public class NewFileValidationRules : NewFileSystemItemValidationBase
    {
        public NewFileValidationRules(IFileSystem fileSystem, IAsyncValidator asyncValidator) : base(fileSystem, asyncValidator)
        {
        }

        public NewFileValidationRules WithArguments(string fileNameMember, string pathMember, string extensionMember, string initialNameMember = null)
        {
            _rule = parameters => CheckNewFile(parameters, fileNameMember, pathMember, extensionMember, initialNameMember);

            return this;
        }

        private ValidationResult CheckFileExists(string newPath, string initialPath)
        {
            // The case-insensitive match lets a file keep its own path without being reported as
            // already existing, for example renaming Main.xaml to main.xaml in the same folder.
            var valid = string.Equals(newPath, initialPath, StringComparison.OrdinalIgnoreCase) || !_fileSystem.File.Exists(newPath);

            return new ValidationResult(valid.ToValidationStatus(), ExceptionMessages.FileAlreadyExists, ValidationSeverity.Error);
        }

        private ValidationResult CheckNewFile(Dictionary<string, object> parameters, string fileNameMember, string pathMember,
                                              string extensionMember, string initialNameMember = null)
        {
            if (!TryGetFilePath(parameters, fileNameMember, pathMember, extensionMember, out var newFilePath, out var fileName))
            {
                return ValidationResult.InternalErrorResult;
            }

            // With no initialNameMember this call fails and leaves initialPath and initialName
            // null. The same-name check then passes, and File.Exists alone decides the existence
            // check.
            TryGetFilePath(parameters, initialNameMember, pathMember, extensionMember, out var initialPath, out var initialName);

            AddAsyncValidation(_asyncValidator, () => CheckFileExists(newFilePath, initialPath));

            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckSameFileOrFolder(fileName, initialName))
                .ConcatCheck(() => CheckPathTooLong(newFilePath, PathValidationRules.MaxFilePathLength));
        }
    }
}
