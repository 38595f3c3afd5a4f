/*
 * Builds the doc comment for a generated entry-point wrapper from a coded workflow's summary,
 * detects workflow and test-case attributes on methods, and adjusts names during code generation.
 * GetCommentForCodedEntrypoint uses TryGetEndOfSummary to insert a line naming the workflow file
 * before the closing summary tag.
 */
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Shared;
using UiPath.Shared.Extensions;

namespace UiPath.Studio.CodedWorkflow.Shared.Utils;

public static class DeclarationSyntaxUtils
{
    private const string endOfSummaryTag = "/// </summary>";
    public static string GetCommentForCodedEntrypoint(ICodedWorkflowWithEntryPoint codedWf, string targetDirectory)
    {
        var endOfSummary = string.Empty;
        StringBuilder sb = new();

        // Keeps only trimmed lines that start with "///" and hold more than that marker, so blank
        // comment lines vanish.
        var subs = codedWf
            .Summary
            .Split('\n')
            .Select(s => s.Trim())
            .Where(sub => !sub.IsNullOrWhiteSpace() && !sub.Equals("///") && sub.StartsWith("///"))
            .ToList();

        if (subs.Count == 0) return string.Empty;

        // A single line gets no indent because it is written only once, as the last line, and the
        // loop below then has nothing to visit.
        var lastIndent = subs.Count > 1 ? "\t\t" : string.Empty;
        if (subs.Count > 1) sb.Append(subs[0] + Environment.NewLine);
        foreach (var sub in subs.Skip(1).SkipLast(1))
        {
            if (TryGetEndOfSummary(codedWf, targetDirectory, sub, out endOfSummary))
            {
                sb.Append(endOfSummary);
            }
            sb.Append("\t\t" + sub + Environment.NewLine);
        }

        if (TryGetEndOfSummary(codedWf, targetDirectory, subs.Last(), out endOfSummary))
        {
            sb.Append(endOfSummary);
        }

        // When the last line is a returns tag, the isolated parameter goes before it; otherwise it
        // is appended after. Example: "/// <summary>", "/// Runs", "/// </summary>" yield the
        // summary opener, the tabbed "Runs", the "Invokes the" line, the closing tag and then the
        // parameter line.
        if (subs.Last().Contains("<returns>"))
        {
            sb.Append("\t\t/// <param name=\"isolated\">Indicates whether to isolate executions (run them within a different process)</param>" + Environment.NewLine);
            sb.Append(lastIndent + subs.Last());
            return sb.ToString();
        }

        sb.Append(lastIndent + subs.Last());
        sb.Append(Environment.NewLine +  "\t\t/// <param name=\"isolated\">Indicates whether to isolate executions (run them within a different process)</param>");

        return sb.ToString();
    }

    private static bool TryGetEndOfSummary(ICodedWorkflowWithEntryPoint codedWf, string targetDirectory, string sub, out string endOfSummary)
    {
        endOfSummary = string.Empty;
        if (!sub.Equals(endOfSummaryTag)) return false;
        
        endOfSummary = "\t\t/// Invokes the " + codedWf.FilePath.MakeRelative(targetDirectory) + Environment.NewLine;
        return true;
    }

    /// <summary>
    /// Returns a list of attribute syntax nodes that includes: the Workflow attribute, or the TestCase attribute.
    /// </summary>
    /// <returns>An IEnumerable of attribute syntax nodes</returns>
    public static IEnumerable<AttributeSyntax> GetExecutionAttributes(this MethodDeclarationSyntax methodDeclarationSyntax)
    {
       // Walks all descendants, so attributes on parameters or on declarations nested in the body
       // count too.
       return methodDeclarationSyntax
            .DescendantNodes()?.OfType<AttributeSyntax>()
            .Where(s => IsEntryPointAttribute(s) || IsTestCaseAttribute(s)) ?? Array.Empty<AttributeSyntax>();

    }

    /// <summary>
    /// Compares the whole attribute text, so a form with arguments or a namespace qualifier does
    /// not match.
    /// </summary>
    public static bool IsEntryPointAttribute(AttributeSyntax attribute) => 
        attribute.ToString() switch
        {
            "WorkflowAttribute" => true,
            "Workflow" => true,
            _ => false 
        };

    public static bool IsTestCaseAttribute(AttributeSyntax attribute) => 
        attribute.ToString() switch
        {
            "TestCaseAttribute" => true,
            "TestCase" => true,
            _ => false
        };

    /// <summary>
    /// The type a static using entry names ("static System.Math" gives "System.Math"), or null where
    /// "static" stands only inside a name ("Acme.Ecstatic") or not at all.
    /// </summary>
    public static string GetStaticUsingTypeName(this string usingStatement)
    {
        // The lookbehind rejects a preceding word character, dot or @, and the lookahead needs
        // whitespace after; text before the keyword is dropped and the rest is returned trimmed.
        var match = Regex.Match(usingStatement, @"(?<![\w.@])static(?=\s)");
        return match.Success ? usingStatement[(match.Index + match.Length)..].Trim() : null;
    }

    public static string GetValidParameterIdentifier(this ITypeInfo typeInfo)
    {
        // Case-sensitive check; "result" or "isolated" becomes "_result" or "_isolated".
        return !typeInfo.IdentifierName.Equals("result")  &&  !typeInfo.IdentifierName.Equals("isolated") 
            ? typeInfo.IdentifierName : 
            $"_{typeInfo.IdentifierName}";
    }
}
