/*
 * The coverage-merge helper workflow's templates, one per target framework and expression language.
 * Each is formatted with the workflow's name as {0} (its x:Class), so it holds no other braces.
 */
namespace UiPath.Studio.ProjectPackager.Coverage;

/// <summary>
/// The variants differ only by expression language: the three C# properties return the same text,
/// as do the three VisualBasic ones.
/// </summary>
internal static class CoverageMergeWorkflowTemplates
{
    /// <summary>
    /// {0} occurs twice, as x:Class and as DisplayName, and one format argument fills both. The
    /// Sequence is empty, so the workflow runs no activities. A brace added to this text would have
    /// to be doubled to survive formatting.
    /// </summary>
    private const string Template = """
        <Activity mc:Ignorable="sap2010" x:Class="{0}"
         xmlns="http://schemas.microsoft.com/netfx/2009/xaml/activities"
         xmlns:mc="http://schemas.openxmlformats.org/markup-compatibility/2006"
         xmlns:sap2010="http://schemas.microsoft.com/netfx/2010/xaml/activities/presentation"
         xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
          <sap2010:ExpressionActivityEditor.ExpressionActivityEditor>LANGUAGE</sap2010:ExpressionActivityEditor.ExpressionActivityEditor>
          <Sequence DisplayName="{0}" />
        </Activity>
        """;

    /// <summary>
    /// Replace runs on each read and returns a new string; only the editor element contains
    /// LANGUAGE, so nothing else changes.
    /// </summary>
    internal static string Legacy_CSharp_CoverageMergeWorkflow => Template.Replace("LANGUAGE", "C#");

    internal static string Legacy_VisualBasic_CoverageMergeWorkflow => Template.Replace("LANGUAGE", "VisualBasic");

    internal static string Windows_CSharp_CoverageMergeWorkflow => Template.Replace("LANGUAGE", "C#");

    internal static string Windows_VisualBasic_CoverageMergeWorkflow => Template.Replace("LANGUAGE", "VisualBasic");

    internal static string Portable_CSharp_CoverageMergeWorkflow => Template.Replace("LANGUAGE", "C#");

    internal static string Portable_VisualBasic_CoverageMergeWorkflow => Template.Replace("LANGUAGE", "VisualBasic");
}
