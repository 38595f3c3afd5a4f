/*
 * Outcome of a namespace replacement: a success flag and, on failure, the exception.
 */
using System;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public class ReplaceNamespaceResult(bool succes, Exception? fail = null)
{
    public bool Succes { get; set; } = succes;
    public Exception? Fail { get; set; } = fail;
}
