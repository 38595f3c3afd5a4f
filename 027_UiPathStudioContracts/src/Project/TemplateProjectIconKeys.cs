/*
 * Chooses the icon resource key for a project template from its output type and expression
 * language. Process and Library return the VB key when the language is VisualBasic and the C# key
 * for every other language value. Tests ignores the language entirely. Any other output type
 * throws NotSupportedException, so callers must pass one of these three.
 */
using System;
using UiPath.Project.ProjectData;
using UiPath.Project;

namespace UiPath.Studio.Contracts.Project
{
    public static class TemplateProjectIconKeys
    {
        private const string CustomVBLibraryTemplateIconKey = "CustomLibraryVBIcon";
        private const string CustomCSharpLibraryTemplateIconKey = "CustomLibraryCSharpIcon";
        private const string CustomVBProjectTemplateIconKey = "CustomProcessVBIcon";
        private const string CustomCSharpProjectTemplateIconKey = "CustomProcessCSharpIcon";
        private const string TestProjectIconUri = "TestAutomationIcon";

        public static string GetIconKey(OutputType projectType, ExpressionLanguage expressionLanguage) =>
            projectType switch
            {
                OutputType.Process => expressionLanguage == ExpressionLanguage.VisualBasic
                    ? CustomVBProjectTemplateIconKey
                    : CustomCSharpProjectTemplateIconKey,
                OutputType.Library => expressionLanguage == ExpressionLanguage.VisualBasic
                    ? CustomVBLibraryTemplateIconKey
                    : CustomCSharpLibraryTemplateIconKey,
                OutputType.Tests => TestProjectIconUri,
                _ => throw new NotSupportedException($"Output type {projectType} is not supported.")
            };
    }
}
