/*
 * Resolves an execution template reference to a file path according to its template type. A null
 * or REFramework reference is a project-relative path whose backslashes are converted to the OS
 * separator. A REFrameworkFromPackage reference is a semicolon-separated string naming a package
 * and a relative path. That path is looked up under the package's template folder for the
 * project's target framework and expression language. Any other type is returned unchanged, and
 * resolved paths that don't exist raise FileNotFoundException.
 */
using System.IO;
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared.Extensions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Workflow.Shared.LocalizationResources;

namespace UiPath.Studio.Workflow.Shared.ExecutionTemplates;

public static class ExecutionTemplateExtensions
{
    public static string GetExecutionTemplatePath(this IFileSystem fileSystem, string executionTemplatePath, ExecutionTemplateType? executionTemplateType, IWorkflowProject project, IPackagePathResolver packagePathResolver)
    {
        if (executionTemplateType == null || executionTemplateType == ExecutionTemplateType.REFramework)
        {
            const string characterWithDifferentForOs = @"\";
            // On Linux "Templates\Main.xaml" becomes "Templates/Main.xaml"; on Windows this is a
            // no-op.
            var path = executionTemplatePath.Replace(characterWithDifferentForOs[0], Path.DirectorySeparatorChar);
            var templatePath = path.MakeAbsolute(project.ProjectDirectory);

            return !fileSystem.File.Exists(templatePath)
                ? throw new FileNotFoundException(string.Format(strings.ExecutionTemplate_NotFound, path))
                : templatePath;
        }

        if (executionTemplateType == ExecutionTemplateType.REFrameworkFromPackage)
        {
            // Expects at least three parts: for "x;MyPackage;Flow.xaml" the package is "MyPackage"
            // and the relative path "Flow.xaml"; the first part is ignored, and fewer parts throw
            // IndexOutOfRangeException.
            var values = executionTemplatePath.Split(';');
            var packageName = values[1];
            var templateRelativePath = values[2];
            // An unresolved package gives an empty base, so the combined path starts at
            // "contentFiles" and normally fails the existence check.
            var packagePath = packagePathResolver.GetPackagePath(packageName) ?? string.Empty;
            var templateAbsolutePath = Path.Combine(packagePath, "contentFiles", "any", "any", ".templates", project.TargetFramework.ToString(), project.ExpressionLanguage.ToString(), templateRelativePath);

            return !fileSystem.File.Exists(templateAbsolutePath)
                ? throw new FileNotFoundException(string.Format(strings.ExecutionTemplate_NotFound_InPackage, templateRelativePath, packageName))
                : templateAbsolutePath;
        }

        // Other template types are returned as given without an existence check.
        return executionTemplatePath;
    }
}
