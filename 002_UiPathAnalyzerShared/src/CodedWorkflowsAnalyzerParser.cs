/*
 * Turns file paths into code source models that pair each path with its full text, read through
 * the injected IFileSystem so a substitute file system can supply the files.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using UiPath.Analyzer.Shared.Interfaces;
using UiPath.Analyzer.Shared.Models;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Analyzer.Shared;

public class CodedWorkflowsAnalyzerParser : ICodedWorkflowsAnalyzerParser
{
    private readonly IFileSystem _fileSystem;

    public CodedWorkflowsAnalyzerParser(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public IEnumerable<ICodeSourceFileModel> ParseCodeSourceFiles(IEnumerable<string> filePaths)
    {
        // Select is lazy: no file is read until the result is enumerated, every enumeration reads
        // the files again, and a missing file throws at that point rather than here.
        return filePaths.Select(s => new CodeSourceFileModel() { FilePath = s, SourceCode = _fileSystem.File.ReadAllText(s) });
    }
}
