using System.Globalization;

#pragma warning disable CA1000 // Do not declare static members on generic types

namespace UiPath.ErrorInfo;

/// <summary>
/// Being a record, two sources compare equal when both hold equal delegates for GetTitle and
/// FormatCode. Both properties are optional and fixed after initialization.
/// </summary>
public record ErrorSource
{
    /// <summary>
    /// A function that resolves a fully qualified error code to a title.
    /// </summary>
    /// <remarks>This delegate can be used to customize the mapping of error codes to human-readable titles, such
    /// as retrieving localized titles or applying custom formatting rules.</remarks>
    /// <param name="fullyQualifiedCode">The fully qualified error code for which to retrieve the corresponding title. Cannot be null or empty.</param>
    /// <returns>A string containing the title associated with the specified error code. Returns null if no title is found.</returns>
    public delegate string TitleResolver(string fullyQualifiedCode);

    /// <summary>
    /// Represents a method that formats a code string before error messages are added.
    /// </summary>
    /// <remarks>Use this delegate to customize how code strings are formatted prior to error message generation.
    /// This can be helpful for ensuring consistency, localization, or applying environment-specific formatting rules.
    /// </remarks>
    /// <param name="code">The code string to be formatted. Cannot be null.</param>
    /// <returns>A formatted version of the input code string.</returns>
    public delegate string CodeFormatter(string code);

    /// <summary>
    /// Retrieves the localized title for a specified error code.
    /// </summary>
    /// <remarks>Use this property to map error codes to user-friendly titles suitable for display in
    /// localized applications. The underlying resolver implementation determines how titles are retrieved, which may
    /// involve resource files, database lookups, or other localization mechanisms.</remarks>
    public TitleResolver GetTitle { get; init; }

    /// <summary>
    /// The code format.
    /// </summary>
    public CodeFormatter FormatCode { get; init; }

    /// <summary>
    /// Creates a new error instance using the specified error code.
    /// </summary>
    /// <param name="code">The error code that identifies the type of error to create. Cannot be null.</param>
    /// <returns>An <see cref="Error"/> instance representing the error that corresponds to the specified error code.</returns>
    public Error New(string code) =>
        New(code, null);

    /// <summary>
    /// Creates a new error using the specified code and optional title arguments.
    /// </summary>
    /// <param name="code">The error code that identifies the error type. Cannot be null.</param>
    /// <param name="titleArgs">An array of arguments to be used for formatting the error title, or <see langword="null"/> if no formatting is
    /// required.</param>
    /// <returns>An <see cref="Error"/> instance representing the error associated with the specified code and title arguments.
    /// </returns>
    public Error New(string code, params object[] titleArgs)
    {
        // A null formatter, or a formatter that returns null, leaves the code as given.
        var formattedCode = FormatCode?.Invoke(code)
            ?? code;
        // The resolver is given the formatted code, so titles are keyed on fully qualified
        // codes. A null resolver or a null result gives the default title.
        var title = GetTitle?.Invoke(formattedCode)
            ?? "No error title was provided.";

        // A null array, including the one New(code) passes, skips formatting. The default title
        // has no placeholders, so any arguments given with it are ignored.
        if (titleArgs is not null)
        {
            // An empty array still runs through string.Format, so a title like "Bad {0}" throws
            // FormatException and literal braces must be written as {{ and }}. Arguments follow
            // the current culture, e.g. 1234.5 renders as "1234,5" under de-DE.
            title = string.Format(CultureInfo.CurrentCulture, title, titleArgs);
        }

        // The Error carries the formatted code, and the title was resolved from that same
        // code.
        return new Error(formattedCode, title);
    }

    /// <summary>
    /// Creates a new exception of the specified type using the provided error code, details, and error category.
    /// </summary>
    /// <param name="code">The error code that identifies the error type. Cannot be <see langword="null"/>.</param>
    /// <param name="detail">A detailed description of the error. Cannot be <see langword="null"/>.</param>
    /// <param name="category">The error category to associate with the exception. If <see langword="null"/>, a default category is used.</param>
    /// <typeparam name="TException">The type of exception to create. Must inherit from <see cref="Exception"/>.</typeparam>
    /// <returns>A new instance of type <typeparamref name="TException"/> constructed with the specified error information.
    /// </returns>
    public TException New<TException>(string code, string detail, ErrorCategory? category = null)
        where TException : Exception =>
        NewInternal<TException>(code, null, detail, category);

    /// <summary>
    /// Creates a new exception of the specified type using the provided error code, arguments, and error category.
    /// </summary>
    /// <param name="code">The error code that identifies the error type. Cannot be null.</param>
    /// <param name="titleArgs">An array of arguments to be used for formatting the error title. If <see langword="null"/>, the title is not
    /// formatted.</param>
    /// <param name="category">The error category to associate with the exception. If <see langword="null"/>, a default category is used.</param>
    /// <typeparam name="TException">The type of exception to create. Must inherit from <see cref="Exception"/>.</typeparam>
    /// <returns>A new instance of type <typeparamref name="TException"/> initialized with the specified error code, title arguments,
    /// and category.</returns>
    public TException New<TException>(string code, object[] titleArgs, string detail, ErrorCategory? category = null)
        where TException : Exception =>
        NewInternal<TException>(code, titleArgs, detail, category);

    /// <summary>
    /// Creates a new exception of the specified type using the provided error information and optional inner
    /// exception.
    /// </summary>
    /// <param name="code">The error code that identifies the error type. Cannot be null.</param>
    /// <param name="titleArgs">An array of arguments to be used for formatting the error title. If null, the title is not formatted.</param>
    /// <param name="category">The error category to associate with the exception. If null, a default category is used.</param>
    /// <param name="innerException">The exception that is the cause of the current exception, or null if there is no inner exception.</param>
    /// <typeparam name="TException">The type of exception to create. Must inherit from Exception.</typeparam>
    /// <returns>A new instance of type TException initialized with the specified error details.</returns>
    public TException New<TException>(
        string code,
        object[] titleArgs = null,
        ErrorCategory? category = null,
        Exception innerException = null)
        where TException : Exception =>
        NewInternal<TException>(code, titleArgs, null, category, innerException);

    /// <summary>
    /// Every exception overload funnels through here, so code formatting and title lookup always
    /// match New(code, titleArgs). Detail and category are applied before the exception is built,
    /// and null values are passed on unchanged.
    /// </summary>
    internal TException NewInternal<TException>(
        string code,
        object[] titleArgs = null,
        string detail = null,
        ErrorCategory? category = null,
        Exception innerException = null)
        where TException : Exception =>
        New(code, titleArgs)
            .With(detail: detail, category: category)
            .ToException<TException>(innerException);
}
