/*
 * Holds settable handlers for an editor command's executing and faulted events; a fault carries
 * analytics error arguments.
 */
using System;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface IEditorCommandWithAnalytics
{
    EventHandler Executing { get; set; }
    EventHandler<AnalyticsErrorEventArgs> Faulted { get; set; }
}
