using System;
using UiPath.Shared;

namespace UiPath.Studio.Contracts.CodedWorkflow
{
    public interface ICodeSettingsEventsService
    {
        event EventHandler<CodeEditorEventArgs> CodeSettingsChanged;

        /// <summary>
        /// Updates the Studio code settings
        /// </summary>
        /// <param name="codeEditorSettings">New code editor settings</param>
        void RaiseCodeSettingsChangedEvent(CodeEditorSettings codeEditorSettings);

        CodeEditorSettings GetCodeEditorSettings();
    }
}
