/*
 * Builds an Invoke Workflow activity for the file in the static FilePath, referencing it relative
 * to the process's current directory. The static properties must be set before Create is called.
 * Any exception is traced, and Create then returns null.
 */
using System.Activities;
using System.Activities.Presentation;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using UiPath.Activities.Contracts;
using UiPath.Shared;
using UiPath.Studio.Workflow.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Services;
using UiPath.Project;

namespace UiPath.Studio.Workflow.Shared.Services;

public sealed class WorkflowInvokeFactory : IActivityTemplateFactory
{
    public static string FilePath { get; set; }
    public static ExpressionLanguage ExpressionLanguage { get; set; }
    public static InvokeWorkflowRefactoring InvokeWorkflowRefactoring { get; set; }

    public Activity Create(DependencyObject target)
    {
        try
        {
            // The trailing separator makes the current directory a folder URI, so MakeRelativeUri
            // uses the folder itself as the base rather than its parent.
            var current = new Uri(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar);
            var file = new Uri(Path.GetFullPath(FilePath));
            // MakeRelativeUri percent-escapes characters such as spaces and uses forward slashes;
            // unescaping restores the real names before the slashes are replaced.
            var relative = Uri.UnescapeDataString(current.MakeRelativeUri(file).ToString());

            return InvokeWorkflowRefactoring.CreateInvokeActivity(relative.Replace("/", GetDirectorySeparatorChar()));
        }
        catch(Exception e)
        {
            e.Trace();
        }

        return null;
    }

    private string GetDirectorySeparatorChar()
    {
        // Outside Visual Basic the separator is regex-escaped, so Sub/Main.xaml becomes
        // Sub\\Main.xaml; Visual Basic keeps a single backslash.
        return ExpressionLanguage != ExpressionLanguage.VisualBasic
            ? Regex.Escape(Path.DirectorySeparatorChar.ToString())
            : Path.DirectorySeparatorChar.ToString();
    }
}
