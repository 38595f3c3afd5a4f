/*
 * Validates a new project's name and, optionally, its target folder. One WithArguments overload
 * checks the name with a length limit tied to the parent path, then the project folder's path
 * length, and, through the async validator, whether the folder already exists. The other overload
 * checks the name alone. Name checks reuse the NuGet package-id rules, and CheckProjectName is
 * public and static so it can run without an instance.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using UiPath.Studio.App.LocalizationResources;
using UiPath.Studio.App.Validation;
using UiPath.Studio.Shared;

namespace UiPath.Studio.App.Validation
{
    public sealed class NewProjectValidationRules : NewFileSystemItemValidationBase
    {
        /// <summary>
        /// Upper bound for the full project folder path; it also shrinks the allowed name length in
        /// CheckProjectNameLength.
        /// </summary>
        public const int MaxProjectFolderPathLength = 228;

        public NewProjectValidationRules(IFileSystem fileSystem, IAsyncValidator asyncValidator)
            : base(fileSystem, asyncValidator)
        {
        }

        /// <summary>
        /// Checks if the new project directory that is about to be created doesn't already exist
        /// In addition, checks if the project name is valid
        /// </summary>
        /// <param name="projectNameMember">The name of the member that holds the name of the projects to be created</param>
        /// <param name="pathMember">The name of the member that holds the path of the project to be created</param>
        /// <param name="propertyDisplayName">The name of the project</param>
        public NewProjectValidationRules WithArguments(string projectNameMember, string pathMember, string propertyDisplayName)
        {
            _rule = parameters => CheckNewProject(parameters, projectNameMember, pathMember, propertyDisplayName);
            return this;
        }

        /// <summary>
        /// Checks if the project name is valid
        /// </summary>
        public NewProjectValidationRules WithArguments(string projectNameMember, string propertyDisplayName)
        {
            // A null path member makes CheckProjectName skip the path lookup, so the length limit
            // stays at NugetNameValidationRules.MaxAllowedNameLength.
            _rule = parameters => CheckProjectName(parameters, projectNameMember, null, propertyDisplayName);
            return this;
        }

        /// <summary>
        /// Valid only when no directory exists at newPath.
        /// </summary>
        private ValidationResult CheckProjectExists(string newPath, string propertyDisplayName)
        {
            return new ValidationResult(
                (!_fileSystem.CheckDirectoryExists(newPath)).ToValidationStatus(),
                string.Format(ExceptionMessages.ValidationError_ProjectAlreadyExists, propertyDisplayName)
            );
        }

        internal static ValidationResult CheckProjectNameIsNotValid(string projectName, string propertyDisplayName)
        {
            return NugetNameValidationRules.CheckNameHasInvalidCharacters(projectName, propertyDisplayName);
        }

        private static ValidationResult CheckIsEmpty(string projectName, string propertyDisplayName)
        {
            return NugetNameValidationRules.CheckIsEmpty(projectName, propertyDisplayName);
        }

        private static ValidationResult CheckProjectNameLength(string projectName, string path, string propertyDisplayName)
        {
            var maxAllowedNameLength = NugetNameValidationRules.MaxAllowedNameLength;
            
            // With no path, only the NuGet limit of 100 applies.
            if (!string.IsNullOrEmpty(path))
            {
                // Half of the room left under the 228 limit, rounded down. A 100-character path
                // gives (228 - 100) / 2 = 64, so names longer than 64 fail; a 230-character path
                // gives -1, so every name fails.
                var maxAllowedNameLengthForPath = (MaxProjectFolderPathLength - path.Length) / 2;
                maxAllowedNameLength = Math.Min(maxAllowedNameLength, maxAllowedNameLengthForPath);
            }            

            return new ValidationResult(
                (projectName.Length <= maxAllowedNameLength).ToValidationStatus(),
                string.Format(ExceptionMessages.ValidationError_MaximumLength, propertyDisplayName, maxAllowedNameLength)
            );
        }

        private ValidationResult CheckNewProject(Dictionary<string, object> parameters, string directoryNameMember,
            string pathMember, string propertyDisplayName)
        {
            // The name checks come first, then the path checks built from the same name and path
            // members.
            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckProjectName(parameters, directoryNameMember, pathMember, propertyDisplayName))
                .ConcatCheck(() => CheckNewProjectPath(parameters, directoryNameMember, pathMember, propertyDisplayName));
        }

        private ValidationResult CheckNewProjectPath(Dictionary<string, object> parameters, string directoryNameMember,
            string pathMember, string propertyDisplayName)
        {
            if (!TryGetFolderPath(parameters, directoryNameMember, pathMember, out var newDirectoryPath, out _))
            {
                return ValidationResult.InternalErrorResult;
            }

            // The existence check is handed to AddAsyncValidation rather than chained, so its
            // outcome is not part of the result returned here.
            AddAsyncValidation(_asyncValidator, () => CheckProjectExists(newDirectoryPath, propertyDisplayName));

            // Only the length check is returned synchronously, measured against the whole project
            // folder path.
            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckPathTooLong(newDirectoryPath, MaxProjectFolderPathLength, propertyDisplayName));
        }

        public static ValidationResult CheckProjectName(Dictionary<string, object> parameters, string directoryNameMember,
            string pathMember, string propertyDisplayName)
        {
            // A missing name member is reported as an internal error, not as a required-field
            // error.
            if (!ValidationRule.TryGetMemberValue(parameters, directoryNameMember, out var directoryName))
            {
                return ValidationResult.InternalErrorResult;
            }
            
            string path = null;
            // The path lookup only happens when a path member was given; if the member is given
            // but absent, the result is an internal error.
            if (!string.IsNullOrEmpty(pathMember) &&
                !ValidationRule.TryGetMemberValue(parameters, pathMember, out path))
            {
                return ValidationResult.InternalErrorResult;
            }

            // Checks for an empty name first, then length against the path-adjusted limit, then
            // the NuGet character rules.
            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckIsEmpty(directoryName, propertyDisplayName))
                .ConcatCheck(() => CheckProjectNameLength(directoryName, path, propertyDisplayName))
                .ConcatCheck(() => CheckProjectNameIsNotValid(directoryName, propertyDisplayName));
        }
    }
}
