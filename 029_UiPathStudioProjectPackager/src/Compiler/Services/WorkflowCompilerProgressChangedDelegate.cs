using System;

namespace UiPath.Studio.ProjectPackager.Compiler.Services
{
    /// <summary>
    /// Callback for reporting workflow compiler execution progress
    /// </summary>
    /// <param name="compilerProcessId">Compiler process id</param>
    /// <param name="newProgressValue">Compiler process progress</param>
    public delegate void WorkflowCompilerProgressChangedDelegate(Guid compilerProcessId, double? newProgressValue);
}
