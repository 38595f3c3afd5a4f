using System.Collections.Generic;

namespace UiPath.WorkflowProcessor.Common.Services.Interfaces;

/// <summary>
/// One hash over the contents of a project's source files, to tell whether a compiled output is
/// still current.
/// </summary>
public interface ISourceFileHashingService
{
    IEnumerable<byte> ComputeHash(IEnumerable<string> sourceFiles);
}
