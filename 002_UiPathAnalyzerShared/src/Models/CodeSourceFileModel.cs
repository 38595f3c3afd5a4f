/*
 * Mutable holder implementing ICodeSourceFileModel with a source file's path, relative path,
 * display name and source text.
 */
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Analyzer.Shared.Models
{
    public class CodeSourceFileModel : ICodeSourceFileModel
    {
        public string FilePath { get; set; }
        public string SourceCode { get; set; }
        public string RelativePath { get; set; }
        public string DisplayName { get; set; }
    }
}
