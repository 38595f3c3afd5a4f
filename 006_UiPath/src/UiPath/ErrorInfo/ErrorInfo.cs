using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UiPath.ErrorInfo;

/// <summary>
/// Defines the underlying semantic of an <see cref="Error"/>(expected or unexpected behavior).
/// </summary>
public enum ErrorCategory
{
    /// <summary>
    /// Expected error that should be fixed by the user.
    /// </summary>
    User,
    /// <summary>
    /// Underlying infrastructure error / transient that should be handled by UiPath Deployment Operations.
    /// </summary>
    Deployment,
    /// <summary>
    /// Unexpected error that should had been handled by the user.
    /// </summary>
    System
}

/// <summary>
/// Exception extensions to easily read/write error details from the exception's Data dictionary.
/// </summary>
/// <example>
/// ex = new Exception().WithError(new Error("code", "title") {Category = ErrorCategory.System});
/// errorInfo = ex.Error();
/// </example>
public static class ErrorExtensions
{
    private static readonly string ExceptionDataKey = typeof(Error).FullName;

    /// <summary>
    /// Adds an error to the exception's Data dictionary.
    /// </summary>
    public static TException WithError<TException>(this TException exception, Error info) where TException : Exception
    {
        exception.Data[ExceptionDataKey] = ErrorTools.SerializeJson(EnrichWithContext(info));

        return exception;
    }

    /// <summary>
    /// Gets the <see cref="Error"/>-serialized error that was previously added or <c>null</c> if it's missing.
    /// </summary>
    public static Error ErrorWithoutExceptionInfo(this Exception exception) => exception.ReadError(false);

    /// <summary>
    /// Gets the serialized <see cref="Error"/> that was previously added along with the full exception string
    /// or <c>null</c> if it's missing.
    /// </summary>
    public static Error Error(this Exception exception) => exception.ReadError(true);

    private static Error ReadError(this Exception exception, bool withException) =>
        !exception.Data.Contains(ExceptionDataKey)
            ? null
            : ErrorTools.FromJson((string)exception.Data[ExceptionDataKey]) is {} error
                ? withException
                ? error with
                {
                    Detail = string.IsNullOrWhiteSpace(error.Detail)
                                         ? exception.ToString()
                                         : $"{error.Detail} {exception}"
                }
                : error
                : null;

    private static Error EnrichWithContext(this Error error) => error with
    {
        TraceId = error.TraceId ?? System.Diagnostics.Activity.Current?.Id,
        Timestamp = error.Timestamp ?? DateTimeOffset.UtcNow,
    };
    
}

[JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
public record Error(string Code, string Title)
{
    /// <summary>
    /// Something about what ideally happened.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string? Detail { get; init; } 
    /// <summary>
    /// The semantic category.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(SafeNullableStringEnumConverter))]
    public ErrorCategory? Category { get; init; }
    /// <summary>
    /// Optional HTTP semantic. Consider using <see cref="System.Net.HttpStatusCode"/>.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public HttpStatusCode? Status { get; init; }
    /// <summary>
    /// Optional, but will be automatically set, if null, by any library that invokes this.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string? TraceId { get; init; }
    /// <summary>
    /// Optional, but will be automatically set, if null, by any library that invokes this.
    /// </summary>
    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public DateTimeOffset? Timestamp { get; init; }
}

static class ErrorTools
{
    internal static string SerializeJson(this Error error) => JsonConvert.SerializeObject(error);

    internal static Error FromJson(string errorJson) =>
        JsonConvert.DeserializeObject<Error>(errorJson)
        ?? throw new ArgumentException("Null error json.");
}
