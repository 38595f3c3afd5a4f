/*
 * A project code file whose path and source text are both settable.
 */
namespace UiPath.Studio.Analyzer.Models;

public interface ICodeSourceFileModel : IFileModel
{
    string FilePath { get; set; }
    string SourceCode { get; set; }
}
