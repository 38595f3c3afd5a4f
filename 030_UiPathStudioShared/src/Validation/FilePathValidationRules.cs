/*
 * Reads a file path from a parameter dictionary and runs it through four checks: not empty, no
 * invalid path characters, no invalid characters in the file-name part, and an existing parent
 * folder. The invalid-character sets and the folder lookup both come from the injected
 * IFileSystem, not from static System.IO calls. GetRules captures the parameter key in a closure,
 * and each check is handed to ConcatCheck as a delegate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO.Abstractions;
using UiPath.Studio.Shared.LocalizationResources;

namespace UiPath.Studio.Shared.Validation
{
    public class FilePathValidationRules
    {
        private readonly IFileSystem _fileSystem;
        /// <summary>
        /// Filled lazily by the two properties below on first use, then reused by every later check
        /// on this instance.
        /// </summary>
        private char[] _invalidPathCharacters;
        private char[] _invalidFileNameCharacters;

        private char[] InvalidPathCharacters => _invalidPathCharacters ?? (_invalidPathCharacters = _fileSystem.Path.GetInvalidPathChars());
        private char[] InvalidFileNameCharacters => _invalidFileNameCharacters ?? (_invalidFileNameCharacters = _fileSystem.Path.GetInvalidFileNameChars());

        public FilePathValidationRules(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public ValidationRule GetRules(string filePathMember)
        {
            // The key is captured, so the returned rule reads the same parameter on every run.
            return new ValidationRule(parameters => CheckFilePath(parameters, filePathMember));
        }

        private ValidationResult CheckFilePath(Dictionary<string, object> parameters, string filePathMember)
        {
            if (!parameters.TryGetValue(filePathMember, out var value))
            {
                // A missing key counts as a setup error, not a user input error. A value that is
                // present but is not a string becomes null below and is reported by the empty
                // check.
                return ValidationResult.InternalErrorResult;
            }

            var filePath = value as string;

            return ValidationResult.EmptyResult
                .ConcatCheck(() => CheckIsEmpty(filePath))
                .ConcatCheck(() => CheckPathContainsInvalidCharacters(filePath))
                .ConcatCheck(() => CheckFileNameContainsInvalidCharacters(_fileSystem.Path.GetFileName(filePath)))
                .ConcatCheck(() => CheckFolderPathExists(_fileSystem.Path.GetDirectoryName(filePath)));
        }

        private ValidationResult CheckPathContainsInvalidCharacters(string filePath)
        {
            var invalidPathCharacters = filePath.Where(c => InvalidPathCharacters.Contains(c));
            var valid = invalidPathCharacters.Count() == 0;
            // The deferred query runs again here and lists every offending occurrence, so a
            // repeated character appears more than once in the message.
            var message = string.Format(ExceptionMessages.PathWithInvalidCharacters, string.Join(string.Empty, invalidPathCharacters));

            return new ValidationResult(valid.ToValidationStatus(), message, ValidationSeverity.Error);
        }

        private ValidationResult CheckFileNameContainsInvalidCharacters(string fileName)
        {
            var invalidPathFileNameCharacters = fileName.Where(c => InvalidFileNameCharacters.Contains(c));
            var valid = invalidPathFileNameCharacters.Count() == 0;
            var message = string.Format(ExceptionMessages.FileNameWithInvalidCharacters, string.Join(string.Empty, invalidPathFileNameCharacters));

            return new ValidationResult(valid.ToValidationStatus(), message, ValidationSeverity.Error);
        }

        private ValidationResult CheckIsEmpty(string fileName)
        {
            var valid = !string.IsNullOrEmpty(fileName);

            return new ValidationResult(valid.ToValidationStatus(), ExceptionMessages.EmptyFileName, ValidationSeverity.Error);
        }

        private ValidationResult CheckFolderPathExists(string path)
        {
            bool valid;
            try
            {
                // A null or empty folder part is accepted. For a bare name such as report.txt,
                // GetDirectoryName yields an empty string, so only paths that have a folder part
                // reach the disk.
                valid = string.IsNullOrEmpty(path) || _fileSystem.Directory.Exists(path);
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
                valid = false;
            }

            return new ValidationResult(valid.ToValidationStatus(), ExceptionMessages.PathLocationInexistent, ValidationSeverity.Error);
        }
    }
}
