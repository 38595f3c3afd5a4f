/*
 * Describes an execution error as a set of optional strings plus an error type, and turns it into
 * a readable message. Runtime errors get a message built from source name, text and exception
 * class; other types show only the raw message.
 */
using System;
using System.Collections.Generic;

using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.LocalizationResources;

namespace UiPath.Studio.Contracts;

public sealed class ErrorArgs
{
    public string ErrorMessage { get; }
    public string ErrorDetails { get; }
    public string ExceptionClassName { get; }
    public string ExecutionItemIdentifier { get; }
    public string ExecutionItemFriendlyName { get; }
    public string ExecutionSourceIdentifier { get; }
    public ExecutionErrorType Type { get; }

    public ErrorArgs(
          string errorMessage = null
        , string errorDetails = null
        , string exceptionClassName = null
        , string executionItemIdentifier = null
        , string executionItemFriendlyName = null
        , string executionSourceIdentifier = null
        , ExecutionErrorType type = ExecutionErrorType.RuntimeError)
    {
        ErrorMessage = errorMessage;
        ErrorDetails = errorDetails;
        ExceptionClassName = exceptionClassName;
        ExecutionItemIdentifier = executionItemIdentifier;
        ExecutionItemFriendlyName = executionItemFriendlyName;
        ExecutionSourceIdentifier = executionSourceIdentifier;
        Type = type;
    }

    /// <summary>
    /// Leaves every text field null, so ToFriendlyString returns null for non-runtime types and an
    /// empty string for RuntimeError.
    /// </summary>
    public ErrorArgs(ExecutionErrorType type)
    {
        Type = type;
    }
}

public static class ErrorArgsHelperMethods
{
    public static string ToFriendlyString(this ErrorArgs args)
    {
        // Non-runtime errors skip the composed layout and return ErrorMessage as is, which may be
        // null.
        if (args.Type != ExecutionErrorType.RuntimeError)
        {
            return args.ErrorMessage;
        }

        // Each non-empty field adds one localized part, in the order source, message, exception
        // type.
        var messages = new List<string>();

        if (!string.IsNullOrEmpty(args.ExecutionItemFriendlyName))
        {
            messages.Add(string.Format(strings.ErrorSource, args.ExecutionItemFriendlyName));
        }

        if (!string.IsNullOrEmpty(args.ErrorMessage))
        {
            messages.Add(string.Format(strings.ErrorMessage, args.ErrorMessage));
        }

        if (!string.IsNullOrEmpty(args.ExceptionClassName))
        {
            messages.Add(string.Format(strings.ExceptionType, args.ExceptionClassName));
        }

        // Parts are separated by a blank line; for example name "Main" and class "IOException"
        // with no message give two parts joined by two newlines, and no parts give an empty
        // string.
        return string.Join(Environment.NewLine + Environment.NewLine, messages);
    }
}
