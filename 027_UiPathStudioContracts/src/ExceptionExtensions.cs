using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using UiPath.Studio.Contracts.LocalizationResources;

namespace UiPath.Studio.Contracts;

/// <summary>
/// Extensions to the Exception class
/// </summary>
public static class ExceptionExtensions
{
    private const string ContextKey = "LocalContext";

    private const string IsMarkdownKey = "IsMarkdown";

    private const string ShouldDisplayMessageKey = "ShouldDisplayMessage";

    private const string ShouldHideExceptionKey = "ShouldHideException";

    private const string ErrorDetailsKey = "ErrorDetails";

    private const string TelemetryDataKey = "TelemetryData";

    private const string TitleKey = "Title";

    private const string TelemetryCategoryKey = "TelemetryCategory";

    private const string NonCriticalSuffix = " [NonCritical]";

    /// <summary>
    /// Converts the exception to a string, including the Context entries if any exist.
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <returns>A string representation of the Exception object, including context.</returns>
    public static string ToStringWithContext(this Exception exception)
    {
        var context = exception.GetDataMember<Dictionary<string, string>>(ContextKey);
        if (context?.Count > 0)
        {
            var contextString = GetContextString(context);
            return string.Format(strings.ErrorFormat, exception.ToString() ?? string.Empty, contextString);
        }

        return exception.ToString() ?? string.Empty;
    }

    /// <summary>
    /// Sets the context of the exception to be the given context, overriding any context previously
    /// attached to the exception
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <param name="context">The dictionary following Name, Value to extend the exception with.</param>
    public static void SetContext(this Exception exception, Dictionary<string, string> context)
    {
        exception.Data[ContextKey] = context;
    }

    /// <summary>
    /// Adds a name value pair to the exception's context. If the context does not exist a new one
    /// will be created. If the given value is null the context will not be modified.
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <param name="name">The name of the value to add.</param>
    /// <param name="value">The value to add.</param>
    public static void AddVariableToContext(this Exception exception, string name, string value)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        exception.GetContext()[name] = value;
    }

    /// <summary>
    /// Gets the context dictionary associated with the exception.
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <returns>
    /// The dictionary with the variable name as key and the most recent value as value of that
    /// variable.
    /// </returns>
    public static Dictionary<string, string> GetContext(this Exception exception)
    {
        var context = exception.GetDataMember<Dictionary<string, string>>(ContextKey);
        if (context == null)
        {
            context = new();
            exception.Data.Add(ContextKey, context);
        }

        return context;
    }

    /// <summary>
    /// Sets the error details of the exception to be the given details, overriding any error details
    /// previously attached to the exception
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <param name="errorDetails">The error details to attach to the exception.</param>
    public static void SetErrorDetails(this Exception exception, string errorDetails)
    {
        exception.Data[ErrorDetailsKey] = errorDetails;
    }

    /// <summary>
    /// Sets the error telemetry data used for telemetry
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <param name="telemetryDataKey">Error telemetry data key</param>
    /// <param name="telemetryData">Error telemetry data value</param>
    public static void SetErrorTelemetryData(this Exception exception, string telemetryDataKey, string telemetryData)
    {
        Dictionary<string, string> dictionaryValue = null;

        if (!exception.Data.Contains(TelemetryDataKey))
        {
            dictionaryValue = new();
            exception.Data[TelemetryDataKey] = dictionaryValue;
        }

        if (dictionaryValue == null)
        {
            dictionaryValue = exception.Data[TelemetryDataKey] as Dictionary<string, string>;
        }

        dictionaryValue[telemetryDataKey] = telemetryData;
    }

    /// <summary>
    /// Gets the error details of the exception.
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <returns>Returns the error details of the exception.</returns>
    public static string GetErrorDetails(this Exception exception)
    {
        return exception.GetDataMember<string>(ErrorDetailsKey);
    }

    /// <summary>
    /// Gets the error telemetry data of the exception.
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <returns>Returns the error telemetry data of the exception.</returns>
    public static Dictionary<string, string> GetErrorTelemetryData(this Exception exception)
    {
        return exception.GetDataMember<Dictionary<string, string>>(TelemetryDataKey);
    }

    /// <summary>
    /// Sets whether or not the error message is Markdown formatted
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <param name="isMarkdown">True if it is Markdown formatted</param>
    /// <returns>The exception being extended.</returns>
    [Obsolete("This method is deprecated and may be removed in a future version. Markdown support is now enabled by default")]
    public static Exception SetIsMarkdown(this Exception exception, bool isMarkdown)
    {
        exception.Data[IsMarkdownKey] = isMarkdown;
        return exception;
    }

    /// <summary>
    /// Determines if the error message is Markdown formatted
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <returns>True if the error message is Markdown</returns>
    public static bool GetIsMarkdown(this Exception exception)
    {
        return exception.GetDataMember<bool>(IsMarkdownKey);
    }

    /// <summary>
    /// Determines if the error message should be displayed
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <param name="displayMessage">True if the message should be displayed</param>
    /// <returns>The exception being extended.</returns>
    public static Exception SetShouldDisplayMessage(this Exception exception, bool displayMessage)
    {
        exception.Data[ShouldDisplayMessageKey] = displayMessage;
        return exception;
    }

    /// <summary>
    /// Determines if the error message should be displayed
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <returns>True if the message should be displayed</returns>
    public static bool GetShouldDisplayMessage(this Exception exception)
    {
        return exception.GetDataMember<bool>(ShouldDisplayMessageKey);
    }

    /// <summary>
    /// Determines if the exception with its context should not be displayed.
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <param name="displayMessage">True if the exception should be hidden.</param>
    /// <returns>The exception being extended.</returns>
    public static Exception SetShouldHideException(this Exception exception, bool displayMessage)
    {
        exception.Data[ShouldHideExceptionKey] = displayMessage;
        return exception;
    }

    /// <summary>
    /// Determines if the exception with its context should not be displayed.
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <returns>True if the exception should be hidden.</returns>
    public static bool GetShouldHideException(this Exception exception)
    {
        return exception.GetDataMember<bool>(ShouldHideExceptionKey);
    }

    /// <summary>
    /// The Title to use with the displayed error message
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <param name="title">The title to use with the message</param>
    /// <returns>The exception being extended.</returns>
    public static Exception SetTitle(this Exception exception, string title)
    {
        exception.Data[TitleKey] = title;
        return exception;
    }

    /// <summary>
    /// Gets the title to use with the displayed error message
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <returns>The title to use with the message</returns>
    public static string GetTitle(this Exception exception)
    {
        return exception.GetDataMember<string>(TitleKey);
    }

    /// <summary>
    /// Marks an exception for secondary telemetry tracking.
    /// </summary>
    /// <typeparam name="T">The type of exception to mark as secondary.</typeparam>
    /// <param name="exception">The exception being extended.</param>
    /// <returns>The exception with secondary telemetry category set.</returns>
    /// <remarks>
    /// This method sets the telemetry category to <see cref="ExceptionTelemetryCategory.Secondary"/>.
    /// Secondary exceptions are tracked for telemetry but do not trigger UI notifications.
    /// </remarks>
    public static T MarkForSecondaryTelemetry<T>(this T exception) where T : Exception
    {
        SetTelemetryCategory(exception, ExceptionTelemetryCategory.Secondary);
        return exception;
    }

    /// <summary>
    /// Sets the telemetry category for an exception.
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <param name="category">The telemetry category to set.</param>
    /// <returns>The exception with the telemetry category set.</returns>
    /// <remarks>
    /// The telemetry category determines whether the exception results in primary telemetry
    /// (with UI notification) or secondary telemetry (tracking only).
    /// </remarks>
    public static Exception SetTelemetryCategory(this Exception exception, ExceptionTelemetryCategory category)
    {
        exception.Data[TelemetryCategoryKey] = category;
        return exception;
    }

    /// <summary>
    /// Gets the telemetry category for an exception.
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <returns>The telemetry category of the exception, or <see cref="ExceptionTelemetryCategory.Primary"/> if not set.</returns>
    public static ExceptionTelemetryCategory GetTelemetryCategory(this Exception exception)
    {
        return exception.GetDataMember<ExceptionTelemetryCategory>(TelemetryCategoryKey);
    }

    /// <summary>
    /// Determines whether an exception is categorized for secondary telemetry.
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <returns>True if the exception has secondary telemetry category; otherwise, false.</returns>
    /// <remarks>
    /// Secondary telemetry exceptions are tracked for analytics but do not trigger
    /// user-visible notifications or error dialogs.
    /// </remarks>
    public static bool IsSecondaryTelemetry(this Exception exception)
    {
        var category = exception.GetTelemetryCategory();
        return category == ExceptionTelemetryCategory.Secondary;
    }

    /// <summary>
    /// Creates a new RecoverableException with the message marked as non-critical.
    /// This exception will not trigger the ErrorArgs messaging event but will still be tracked in telemetry.
    /// </summary>
    /// <param name="message">The error message for the exception.</param>
    /// <returns>A recoverable exception marked as non-critical using a message suffix.</returns>
    /// <remarks>
    /// Non-critical exceptions are marked in two ways:
    /// 1. By appending " [NonCritical]" to the message (for backward compatibility)
    /// 2. By setting SecondaryTelemetry category (for new code)
    /// 
    /// The message-based approach is kept for backward compatibility with older code.
    /// The SecondaryTelemetry category is the preferred approach for new code.
    /// </remarks>
    public static RecoverableException CreateNonCriticalRecoverableException(string message)
    {
        return new RecoverableException(message + NonCriticalSuffix).MarkForSecondaryTelemetry();
    }

    /// <summary>
    /// Gets the exception message without the non-critical marker if present.
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <returns>The exception message with any non-critical suffix removed.</returns>
    /// <remarks>
    /// This method checks for the non-critical suffix for backward compatibility.
    /// For new code, use SecondaryTelemetry instead for categorizing non-critical messages.
    /// </remarks>
    public static string GetCleanMessage(this Exception exception)
    {
        if (exception.Message.EndsWith(NonCriticalSuffix, StringComparison.Ordinal))
        {
            // Wrap clean message in SecondaryTelemetry for backward compatibility
            exception.MarkForSecondaryTelemetry();
            return exception.Message.Substring(0, exception.Message.Length - NonCriticalSuffix.Length);
        }
        return exception.Message;
    }


    /// <summary>
    /// Should be called from the GetObjectData in serializable exceptions, to make sure
    /// the custom Data from the exception will be serialized
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <param name="info">Serialization info</param>
    public static void AddDataToInfo(this Exception exception, SerializationInfo info)
    {
        if (info == null)
        {
            return;
        }

        info.AddValue(TitleKey, exception.GetTitle());
        info.AddValue(ShouldDisplayMessageKey, exception.GetShouldDisplayMessage());
        var serializedContext = exception.GetContext().Select(x => Tuple.Create(x.Key, x.Value)).ToList();
        info.AddValue(ContextKey, serializedContext, typeof(List<Tuple<string, string>>));
    }

    /// <summary>
    /// Should be called from the custom Exception constructor accepting SerializationInfo, to make
    /// sure the custom Data from the exception, that was serialized, will be restored
    /// </summary>
    /// <param name="exception">The exception being extended.</param>
    /// <param name="info">Serialization info</param>
    public static void RestoreDataFromInfo(this Exception exception, SerializationInfo info)
    {
        if (info == null)
        {
            return;
        }

        try
        {
            exception.SetTitle(info.GetString(TitleKey));
            exception.SetShouldDisplayMessage(info.GetBoolean(ShouldDisplayMessageKey));

            if (info.GetValue(ContextKey, typeof(List<Tuple<string, string>>)) is not List<Tuple<string, string>> serializedContext)
            {
                return;
            }

            var context = new Dictionary<string, string>();
            foreach (var tuple in serializedContext)
            {
                if (!string.IsNullOrEmpty(tuple.Item1))
                {
                    context.Add(tuple.Item1, tuple.Item2);
                }
            }

            exception.SetContext(context);
        }
        catch (Exception e)
        {
            Trace.TraceError(e.ToString());
        }
    }

    /// <summary>
    /// Retrieves the value from a member from an exception's data dictionary.
    /// Will cast the value to the provided type.
    /// </summary>
    /// <typeparam name="T">The type of value to cast to.</typeparam>
    /// <param name="exception">The exception being extended.</param>
    /// <param name="key">The key of the data member being retrieved.</param>
    /// <returns>The value pulled from the exception. Null if missing and default for value types.</returns>
    private static T GetDataMember<T>(this Exception exception, string key)
    {
        if (!exception.Data.Contains(key))
        {
            return default(T);
        }

        var value = exception.Data[key];

        if (value is T correctValue)
        {
            return correctValue;
        }
        else
        {
            return default(T);
        }
    }

    /// <summary>
    /// Creates a string representation of the context dictionary
    /// </summary>
    /// <param name="context">The dictionary to output</param>
    /// <returns>A string representing the context</returns>
    private static string GetContextString(Dictionary<string, string> context)
    {
        var sb = new StringBuilder();

        foreach (var i in context)
        {
            sb.AppendLine(string.Format(strings.VariableFormat, i.Key, i.Value));
        }

        return sb.ToString();
    }
}
