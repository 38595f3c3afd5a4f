/*
 * Validates a proposed folder, either a new subfolder under a parent path or a new root folder
 * given as a full path. Each WithArguments overload replaces the inherited _rule with a closure,
 * so the last call decides which mode is used. Both modes end in GetFolderCheckResult. It chains a
 * reserved-name check, the base same-name check, a length check against
 * PathValidationRules.MaxFolderPathLength and an existing-path check.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using UiPath.Studio.App.Validation;

namespace UiPath.Studio.App.Validation
{
    public sealed class NewFolderValidationRules : NewFileSystemItemValidationBase
    {
        /// <summary>
        /// Reserved names, compared case-insensitively in CheckFolderNameIsAllowed and also listed
        /// in its message.
        /// </summary>
        private readonly string[] _notAllowedFolderNames = { "System" };

        public NewFolderValidationRules(IFileSystem fileSystem, IAsyncValidator asyncValidator)
            : base(fileSystem, asyncValidator)
        {
        }

        /// <summary>
        /// Sets the rule arguments
        /// </summary>
        /// <param name="directoryPropertyName">The new folder directory</param>
        /// <param name="pathPropertyName">The parent folder path</param>
        /// <param name="initialPathPropertyName">The initial path</param>
        /// <param name="propertyDisplayName">The field display name</param>
        /// <returns></returns>
        public NewFolderValidationRules WithArguments(string directoryPropertyName, string pathPropertyName, string initialPathPropertyName, string propertyDisplayName)
        {
            _rule = parameters => CheckNewFolder(parameters, directoryPropertyName, pathPropertyName, initialPathPropertyName, propertyDisplayName);
            return this;
        }

        /// <summary>
        /// Sets the rule arguments when adding a new root folder
        /// </summary>
        /// <param name="pathPropertyName">The parent folder path</param>
        /// <param name="propertyDisplayName">The field display name</param>
        /// <returns></returns>
        public NewFolderValidationRules WithArguments(string pathPropertyName, string propertyDisplayName)
        {
            _rule = parameters => CheckNewRootFolder(parameters, pathPropertyName, propertyDisplayName);
            return this;
        }

        private ValidationResult CheckNewFolder(Dictionary<string, object> parameters, string directoryPropertyName, string pathPropertyName, string initialPathPropertyName, string propertyDisplayName)
        {
            // A path that can't be built from the dictionary gives an internal error, and none of
            // the folder checks run.
            if (!TryGetFolderPath(parameters, directoryPropertyName, pathPropertyName, out var newDirectoryPath, out var folderName))
            {
                return ValidationResult.InternalErrorResult;
            }

            // The return value is ignored, so a missing initial path does not fail the rule;
            // initialName is whatever the call leaves in its out parameter.
            TryGetFolderPath(parameters, initialPathPropertyName, pathPropertyName, out _, out var initialName);
            return GetFolderCheckResult(folderName, propertyDisplayName, initialName, newDirectoryPath);
        }

        private ValidationResult CheckNewRootFolder(Dictionary<string, object> parameters, string pathPropertyName, string propertyDisplayName)
        {
            // Fails with an internal error when the member is absent or holds a null or empty
            // path.
            if (!ValidationRule.TryGetMemberValue(parameters, pathPropertyName, out var newDirectoryPath)
                || string.IsNullOrEmpty(newDirectoryPath))
            {
                return ValidationResult.InternalErrorResult;
            }

            // The folder name is the last segment of the full path, e.g. "C:\Work\Data" gives
            // "Data". In this mode the initial name is always empty.
            return GetFolderCheckResult(_fileSystem.Path.GetFileName(newDirectoryPath), propertyDisplayName, string.Empty, newDirectoryPath);
        }

        private ValidationResult GetFolderCheckResult(string folderName, string propertyDisplayName, string initialName, string newDirectoryPath)
        {
            return ValidationResult.EmptyResult.ConcatCheck(() => CheckFolderNameIsAllowed(folderName, propertyDisplayName))
                                               .ConcatCheck(() => CheckSameFileOrFolder(folderName, initialName, propertyDisplayName))
                                               .ConcatCheck(() => CheckPathTooLong(newDirectoryPath, PathValidationRules.MaxFolderPathLength, propertyDisplayName))
                                               .ConcatCheck(() => CheckFileOrFolderPathAlreadyExists(newDirectoryPath, initialName, propertyDisplayName));
        }

        private ValidationResult CheckFolderNameIsAllowed(string folderName, string propertyDisplayName)
        {
            // Joins the reserved names with ", " for the message; with the single entry the result
            // is just "System".
            var allowedNames = string.Join(", ", _notAllowedFolderNames);
            // Valid only when folderName equals none of the reserved names under invariant,
            // case-insensitive comparison, so "system" and "SYSTEM" are both rejected. The message
            // is built even when the check passes.
            return new ValidationResult(
                (!_notAllowedFolderNames.Any(notAllowedFolderName =>
                    notAllowedFolderName.Equals(folderName, StringComparison.InvariantCultureIgnoreCase))).ToValidationStatus(),
                string.Format(LocalizationResources.ExceptionMessages.ValidationError_InvalidFileName, propertyDisplayName, allowedNames)
            );
        }
    }
}
