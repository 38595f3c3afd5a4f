namespace UiPath.Studio.ProjectPackager;
/// <summary>
/// This exception occurs only when the project fails to be packaged properly and must be handled at a UI level.
/// </summary>
[Serializable]
public sealed class ProjectPackagerFailException : Exception
{
    public ProjectPackagerFailException() { }
    public ProjectPackagerFailException(string message) : base(TryParseCompilerExceptionMessage(message)) { }
    public ProjectPackagerFailException(string message, Exception inner) : base(TryParseCompilerExceptionMessage(message), inner) { }

    public override string ToString()
    {
        if (InnerException is null)
        {
            return this.Message;
        }

        return base.ToString();
    }

    public static string TryParseCompilerExceptionMessage(string message)
    {
        if (string.IsNullOrWhiteSpace(message))
        {
            return message;
        }

        // Split message into lines
        var lines = message.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

        // If the input doesn't have enough lines return the original message
        if (lines.Length <= 3)
        {
            return message;
        }

        // Find the original exception data
        var exceptionData = GetLineStartingWith("UiPath.ActivityCompiler.Exceptions", lines[1], lines[2]);

        // If the search was unsuccessful return the original message
        if (exceptionData is null)
        {
            return message;
        }

        // Otherwise keep only the exception data and the problems listed in the message.
        var problems = lines.Where(l => l.StartsWith(" * "));
        if (problems.Any())
        {
            return string.Join(Environment.NewLine, new[]{ exceptionData }.Union(problems));
        }

        // Return the original message in case no problems are found
        return message;
    }

    private static string? GetLineStartingWith(string prefix, params string[] lines)
    {
        return lines.FirstOrDefault(l => l.StartsWith(prefix));
    }
}
