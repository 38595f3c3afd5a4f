/*
 * Contract for compiling a project under a logging scope into pairs of a string and an in-memory
 * stream.
 */
using System.Collections.Generic;
using System.IO;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Interfaces
{
    internal interface IProjectCompiler
    {
        IEnumerable<System.Tuple<string, MemoryStream>> Compile(LoggingScope loggingScope);
    }
}
