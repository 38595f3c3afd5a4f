/*
 * Project-side endpoint that exposes the current code editor settings, an awaitable update method
 * and an asynchronous change event.
 */
using System;

namespace UiPath.Studio.Contracts.CodedWorkflow
{
    public interface ICodeSettingsProjectEndpoint
    {
        System.Threading.Tasks.Task UpdateSettings(CodeEditorSettings codeEditorSettings);
        CodeEditorSettings CodeEditorSettings { get; }
        event UiPath.Shared.AsyncEventHandler<EventArgs> CodeEditorSettingsChanged;
    }
}
