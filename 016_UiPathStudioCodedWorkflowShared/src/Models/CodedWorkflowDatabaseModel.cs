/*
 * Holds entrypoints in a string-keyed dictionary that stays null until assigned.
 */
using System.Collections.Generic;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public class CodedWorkflowDatabaseModel
{
    public Dictionary<string, IWorkflowEntrypoint> Entrypoints { get; set; }
}
