/*
 * Event data holding a count of analyzed items, set after construction.
 */
using System;

namespace UiPath.Studio.Contracts;

public class ProjectAnalyzeUpdatedEventArgs : EventArgs
{
    public int AnalyzedItems { get; set; }
}
