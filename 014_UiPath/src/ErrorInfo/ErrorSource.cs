/*
 * Builds Error values and exceptions from short error codes. A code first goes through the
 * optional FormatCode hook, and the result is passed to the optional GetTitle hook; either hook
 * may be left unset. The title is then filled in with any arguments. The exception overloads all
 * go through NewInternal, which adds detail and category to the Error.
 * ErrorSourceTools.ToException then builds the exception by reflection and attaches the Error to
 * it.
 */
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UiPath.ErrorInfo
{
    public record ErrorSource
    {
        public delegate string TitleResolver(string fullyQualifiedCode);
        public delegate string CodeFormatter(string code);
        public TitleResolver                                      GetTitle   { get; init; }
        public CodeFormatter                                      FormatCode { get; init; }
        /// <summary>
        /// Passing null as the params array means titleArgs is null, so the title is never run
        /// through string.Format.
        /// </summary>
        public Error New(string                                   code)              => New(code, null);
        public Error New(string                                   code, params object[] titleArgs) {
            // With no formatter, the code is used as given. Both the title lookup and the returned
            // Error use this formatted code.
            var fullCode = FormatCode?.Invoke(code) ?? code;
            // If no resolver is set, or it returns null, the formatted code doubles as the title.
            var title      = (GetTitle?.Invoke(fullCode) ?? fullCode);
            // Any non-null array, even an empty one, makes braces in the title act as format
            // placeholders.
            if (titleArgs != null) {
                title = string.Format(title, titleArgs);
            }

            return new Error(fullCode, title);
        }


        public TException New<TException>(string code, string   detail, ErrorCategory? category = null)
            where TException : Exception =>
            NewInternal<TException>(code, null, detail, category);

        public TException New<TException>(string code, object[] titleArgs, string detail, ErrorCategory? category = null)
            where TException : Exception =>
            NewInternal<TException>(code, titleArgs, detail, category);

        public TException New<TException>(string code, object[] titleArgs = null, ErrorCategory? category = null, Exception innerException = null)
            where TException : Exception =>
            NewInternal<TException>(code, titleArgs, null, category, innerException);

        /// <summary>
        /// The Error from New is copied with Detail and Category overwritten, so a null argument
        /// clears that field rather than keeping a value.
        /// </summary>
        internal TException NewInternal<TException>(string code, object[] titleArgs = null, string detail = null, ErrorCategory? category = null, Exception innerException = null)
            where TException : Exception =>
            (New(code, titleArgs) with {Detail = detail, Category = category})
               .ToException<TException>(innerException);
    }

    internal static class ErrorSourceTools
    {
        /// <summary>
        /// An explicit message wins. Otherwise the message is the title alone, or the title, a
        /// space and the detail. For example, title "Not found" and detail "id 7" give "Not found
        /// id 7".
        /// </summary>
        public static TException ToException<TException>(this Error error, Exception innerException = null, string message = null) where TException : Exception =>
            CreateException<TException>(message ?? (error.Detail == null ? error.Title : error.Title + " " + error.Detail), innerException).WithError(error);

        static TException CreateException<TException>(string message, Exception innerException)
        {
            // A local factory, so each failed lookup below can throw the same ArgumentException
            // naming the requested type.
            Exception ConstructorNotFound() => new ArgumentException($"{nameof(ErrorInfo)}.{nameof(Error)}: cannot find constructor for {typeof(TException)}.");

            var type = typeof(TException);
            // The constructor is chosen from what is supplied: (string, Exception) when there is
            // an inner exception, (string) when there is only a message, and the parameterless one
            // otherwise.
            var constructor = innerException != null
                ? type.GetConstructor(new[] { typeof(string), typeof(Exception) }) ?? throw ConstructorNotFound()
                : message != null
                    ? type.GetConstructor(new[] { typeof(string) }) ?? throw ConstructorNotFound()
                    : type.GetConstructor(Array.Empty<Type>()) ?? throw ConstructorNotFound();
            
            try
            {
                // The argument array matches the constructor chosen above case by case. A mismatch
                // here would make Invoke fail.
                return (TException)constructor.Invoke(innerException != null ? new object[] { message, innerException } : message != null ? new object[] { message } : Array.Empty<object>());
            }
            catch (TargetInvocationException targetInvocationException) when (targetInvocationException.InnerException != null)
            {
                // Reflection wraps exceptions thrown by the constructor. Rethrowing the inner one
                // keeps its original stack trace.
                ExceptionDispatchInfo.Capture(targetInvocationException.InnerException).Throw();
                // Throw never returns; this line only gives the method a value on every path.
                return default;
            }
        }
    }
}
