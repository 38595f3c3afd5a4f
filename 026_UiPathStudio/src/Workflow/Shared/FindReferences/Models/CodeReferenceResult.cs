/*
 * Describes one reference found in a code file. It carries the file path, the matched text, the
 * search name and, when known, a line and column. Constructors that receive a line build a
 * localized location text in Description. The line-only form leaves out the column, and the form
 * without a position leaves Description unset.
 */
using System.Text;
using UiPath.Studio.Workflow.Shared.LocalizationResources;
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

            // Description joins the localized line fragment and the localized column fragment with
            // three spaces between them.
            var locationInfo = new StringBuilder()
                .Append(string.Format(strings.CodeReferenceResult_FormatLineLocation, line))
                .Append("   ")
                .Append(string.Format(strings.CodeReferenceResult_FormatColLocation, column));


            Description = locationInfo.ToString();
            Expression = text;
            Name = searchName;
        }

        /// <summary>
        /// Sets only the position and Description; Name and Expression keep the values the base
        /// class gives them.
        /// </summary>
        public CodeReferenceResult(string filePath, int line, int column)
        {
            FilePath = filePath;
            Line = line;
            Column = column;

            var locationInfo = new StringBuilder()
                .Append(string.Format(strings.CodeReferenceResult_FormatLineLocation, line))
                .Append("   ")
                .Append(string.Format(strings.CodeReferenceResult_FormatColLocation, column));

            Description = locationInfo.ToString();
        }

        /// <summary>
        /// Without a position, Line and Column keep their default of 0 and no Description is built.
        /// </summary>
        public CodeReferenceResult(string searchName, string filePath, string text)
        {
            FilePath = filePath;
            Expression = text;
            Name = searchName;
        }

        /// <summary>
        /// Column stays 0 here, and Description holds only the line fragment.
        /// </summary>
        public CodeReferenceResult(string searchName, string filePath, string text, int line)
        {
            FilePath = filePath;
            Line = line;

            var locationInfo = new StringBuilder()
                .Append(string.Format(strings.CodeReferenceResult_FormatLineLocation, line));

            Description = locationInfo.ToString();
            Expression = text;
            Name = searchName;
        }
    }
}
