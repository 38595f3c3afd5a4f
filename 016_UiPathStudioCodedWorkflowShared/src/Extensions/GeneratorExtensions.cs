/*
 * String helpers that recognise Task, Task<T> and CancellationToken type names by their text, and
 * derive the type a generated method should declare by unwrapping Task<T> to T.
 */
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Collections.Immutable;
using System.Text.RegularExpressions;

namespace UiPath.Studio.CodedWorkflow.Shared.Extensions;

public static class GeneratorExtensions
{
    public static bool TryUnwrapTaskArgument(this string typeName, out string wrappedArgument)
    {
        // "Task<int>" gives "int", and "global::System.Threading.Tasks.Task<List<string>>" gives
        // "List<string>", because the lazy group must still reach the final '>'.
        const string taskRegexPattern = @"^(?:(?:(?:global::)?System\.Threading\.Tasks\.)?Task)<(?<ResultType>.*?)>$";
        wrappedArgument = typeName;
        var match = Regex.Match(typeName, taskRegexPattern);
        if (match.Success)
        {
            wrappedArgument = match.Groups["ResultType"].Value;
            return true;
        }

        if (IsTask(typeName))
        {
            wrappedArgument = string.Empty;
            return true;
        }

        return false;
    }

    public static bool IsTask(this string typeName)
    {
        var parts = typeName.Split('.');
        // "Task" has one part and "global::System.Threading.Tasks.Task" has four, so both pass,
        // while a longer dotted name ending in Task does not.
        return parts.Last() == "Task" && parts.Length <= 4;
    }

    public static bool IsCancellationToken(this string typeName)
    {
        var parts = typeName.Split('.');
        return parts.Last() == "CancellationToken" && parts.Length <= 3;
    }

    public static TypeSyntax ReturnOutputTypeSyntax(this string typeName)
    {
        // "Task<string>" parses as string, and a name that is not a Task parses unchanged.
        return typeName.TryUnwrapTaskArgument(out var result)
            ? SyntaxFactory.ParseTypeName(result)
            : SyntaxFactory.ParseTypeName(typeName);
    }
}
