/*
 * Event arguments carrying an error's message, stack trace and extra details as three settable
 * strings.
 */
using System;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;
public class AnalyticsErrorEventArgs : EventArgs
{
    public string Message { get; set; }
    public string StackTrace { get; set; }
    public string ErrorDetails { get; set; }

    public AnalyticsErrorEventArgs(string message, string stackTrace, string errorDetails)
    {
        Message = message;
        StackTrace = stackTrace;
        ErrorDetails = errorDetails;
    }
}
