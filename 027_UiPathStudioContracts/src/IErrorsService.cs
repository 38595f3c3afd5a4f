/*
 * Collects error sources and announces each change through events: an error added, all errors
 * cleared, errors removed for a file, and a request to focus the error list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Interfaces.Errors;
using UiPath.Shared;

namespace UiPath.Studio.Contracts
{
    public interface IErrorsService
    {
        event EventHandler<ErrorSource> ErrorAdded;
        event EventHandler ErrorsCleared;
        /// <summary>
        /// Removal is the only notification with an async handler type, so its subscribers can run
        /// awaited work.
        /// </summary>
        event AsyncEventHandler<ErrorsRemovedEventArgs> ErrorsRemoved;
        event EventHandler FocusRequested;

        void AddError(ErrorSource errorSource);

        Task<bool> AddErrors(IReadOnlyCollection<ErrorSource> errorSources);

        void Clear();

        /// <summary>
        /// Origin is optional and defaults to null, so a caller may pass only the file path.
        /// </summary>
        Task RemoveErrors(string filePath, ErrorOrigin? origin = null);

        void FocusErrors();
    }
}
