using System;
using UiPath.Project;

namespace UiPath.Studio.Workflow.CodeAnalysis.Utilities
{
    public static class ExpressionLanguageExtensions
    {
        /// <summary>
        /// The expression language a project names ("VisualBasic", "CSharp"); a name that is none of
        /// them is Visual Basic, the language of projects that name none.
        /// </summary>
        public static ExpressionLanguage FromLanguageName(this string languageName)
        {
            return Enum.TryParse<ExpressionLanguage>(languageName, ignoreCase: true, out var language)
                ? language
                : ExpressionLanguage.VisualBasic;
        }
    }
}
