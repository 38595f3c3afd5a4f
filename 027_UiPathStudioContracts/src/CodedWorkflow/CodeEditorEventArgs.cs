/*
 * Event data that carries a CodeEditorSettings instance to handlers.
 */
using System;

namespace UiPath.Studio.Contracts.CodedWorkflow
{
    public class CodeEditorEventArgs : EventArgs
    {
        public CodeEditorSettings Settings { get; set; }
    }
}
