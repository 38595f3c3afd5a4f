/*
 * Event data holding an ItemValidationResult that is set after construction.
 */
using System;

namespace UiPath.Studio.Contracts;

public class ProjectAnalyzeFinishedEventArgs : EventArgs
{
    public ItemValidationResult Result { get; set; }
}
