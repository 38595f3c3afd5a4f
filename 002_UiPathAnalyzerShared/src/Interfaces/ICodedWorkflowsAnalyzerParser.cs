/*
 * Declares parsing a set of file paths into code source file models.
 */
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Analyzer.Shared.Interfaces;

public interface ICodedWorkflowsAnalyzerParser
{
    IEnumerable<ICodeSourceFileModel> ParseCodeSourceFiles(IEnumerable<string> filePaths);
}
