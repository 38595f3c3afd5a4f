/*
 * Exposes an Optimize entry point that takes assemblies, references, an intermediate directory and
 * an executor directory. The constructor takes a Logger, and neither member keeps any state.
 */
using System.Collections.Generic;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.ReadyToRun
{
    internal sealed class ReadyToRunTool
    {
        public ReadyToRunTool(Logger logger)
        {

        }

        public void Optimize(
            IEnumerable<string> assemblies,
            IEnumerable<string> references,
            string intermediateDirectory,
            string executorDirectory)
        {
        }
    }
}
