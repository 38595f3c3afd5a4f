/*
 * Describes one place where a searched name was found in a code file, with its path, the matched
 * text, and its line and column.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using UiPath.Studio.App;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.FindReferences.Models
{
    public class CodeReferenceResult : ReferenceResult, ICodeReferenceResult
    {
        public int Line { get; set; }

        public int Column { get; set; }

        public CodeReferenceResult(string searchName, string filePath, string text, int line, int column)
        {
            FilePath = filePath;
            Line = line;
            Column = column;
            Description = string.Format(LocalizationResources.strings.CodeReferenceResult_FormatLineLocation, line) + "   " + string.Format(LocalizationResources.strings.CodeReferenceResult_FormatColLocation, column);
            Expression = text;
            Name = searchName;
        }

        /// <summary>
        /// Location only: Name and Expression are left unset.
        /// </summary>
        public CodeReferenceResult(string filePath, int line, int column)
        {
            FilePath = filePath;
            Line = line;
            Column = column;
            Description = string.Format(LocalizationResources.strings.CodeReferenceResult_FormatLineLocation, line) + "   " + string.Format(LocalizationResources.strings.CodeReferenceResult_FormatColLocation, column);
        }

        /// <summary>
        /// No position: Line and Column stay 0, and Description is left unset.
        /// </summary>
        public CodeReferenceResult(string searchName, string filePath, string text)
        {
            FilePath = filePath;
            Expression = text;
            Name = searchName;
        }

        /// <summary>
        /// Line without column: Column stays 0, and Description shows only the line.
        /// </summary>
        public CodeReferenceResult(string searchName, string filePath, string text, int line)
        {
            FilePath = filePath;
            Line = line;
            Description = string.Format(LocalizationResources.strings.CodeReferenceResult_FormatLineLocation, line);
            Expression = text;
            Name = searchName;
        }
    }
}
