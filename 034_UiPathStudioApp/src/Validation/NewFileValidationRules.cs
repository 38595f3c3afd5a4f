/*
 * Builds a configurable rule that validates a proposed new file name. WithArguments stores a
 * closure in the inherited _rule field. When the rule runs, it reads the name, folder and
 * extension from the parameter dictionary. It then chains the base checks for reuse of the initial
 * name, for path length against PathValidationRules.MaxFilePathLength, and for an item that
 * already exists at the path.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using UiPath.Studio.App.Validation;

namespace UiPath.Studio.App.Validation
{
    public sealed class NewFileValidationRules : NewFileSystemItemValidationBase
    {
        public NewFileValidationRules(IFileSystem fileSystem, IAsyncValidator asyncValidator)
            : base(fileSystem, asyncValidator)
        {
        }

        public NewFileValidationRules WithArguments(string fileNameMember, string pathMember, string extensionMember, string initialNameMember, string propertyDisplayName)
        {
            _rule = parameters => CheckNewFile(parameters, fileNameMember, pathMember, extensionMember, initialNameMember, propertyDisplayName);
            return this;
        }

        private ValidationResult CheckNewFile(Dictionary<string, object> parameters, string fileNameMember, string pathMember, string extensionMember, string initialNameMember, string propertyDisplayName)
        {
            // If the new file's path can't be assembled from the dictionary, the rule reports an
            // internal error and none of the checks below run.
            if (!TryGetFilePath(parameters, fileNameMember, pathMember, extensionMember, out var newFilePath, out var fileName))
            {
                return ValidationResult.InternalErrorResult;
            }

            // The success flag is ignored, so a missing initial name does not fail the rule;
            // initialName is whatever this call leaves in its out parameter.
            TryGetFilePath(parameters, initialNameMember, pathMember, extensionMember, out _, out var initialName);
            return ValidationResult.EmptyResult.ConcatCheck(() => CheckSameFileOrFolder(fileName, initialName, propertyDisplayName))
                                               .ConcatCheck(() => CheckPathTooLong(newFilePath, PathValidationRules.MaxFilePathLength, propertyDisplayName))
                                               .ConcatCheck(() => CheckFileOrFolderPathAlreadyExists(newFilePath, initialName, propertyDisplayName));
        }
    }
}
