/*
 * Event data for one file's validation errors: the error collection and the file path, both set
 * once in the constructor and read-only afterwards.
 */
using System;
using System.Collections.Generic;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.Validation.Interfaces
{
    public class ErrorsChangedEventArgs : EventArgs
    {
        public IEnumerable<ErrorSource> Errors { get; }
        public string FilePath { get; }

        public ErrorsChangedEventArgs(IEnumerable<ErrorSource> errors, string filePath)
        {
            Errors = errors;
            FilePath = filePath;
        }
    }
}
