using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UiPath.ErrorInfo;

/// <summary>
/// What <see cref="ErrorSource"/> builds its exceptions with: the older copy in 014 ErrorInfo/ErrorSource.cs
/// held <c>ToException</c> and set detail and category inline.
/// </summary>
internal static class ErrorSourceTools
{
    internal static Error With(this Error error, string detail = null, ErrorCategory? category = null) =>
        error with { Detail = detail, Category = category };

    public static TException ToException<TException>(this Error error, Exception innerException = null, string message = null) where TException : Exception =>
        CreateException<TException>(message ?? (error.Detail == null ? error.Title : error.Title + " " + error.Detail), innerException).WithError(error);

    static TException CreateException<TException>(string message, Exception innerException)
    {
        Exception ConstructorNotFound() => new ArgumentException($"{nameof(ErrorInfo)}.{nameof(Error)}: cannot find constructor for {typeof(TException)}.");

        var type = typeof(TException);
        var constructor = innerException != null
            ? type.GetConstructor(new[] { typeof(string), typeof(Exception) }) ?? throw ConstructorNotFound()
            : message != null
                ? type.GetConstructor(new[] { typeof(string) }) ?? throw ConstructorNotFound()
                : type.GetConstructor(Array.Empty<Type>()) ?? throw ConstructorNotFound();

        try
        {
            return (TException)constructor.Invoke(innerException != null ? new object[] { message, innerException } : message != null ? new object[] { message } : Array.Empty<object>());
        }
        catch (TargetInvocationException targetInvocationException) when (targetInvocationException.InnerException != null)
        {
            ExceptionDispatchInfo.Capture(targetInvocationException.InnerException).Throw();
            return default;
        }
    }
}
