using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Compiler.Services
{
    /// <summary>
    /// This service wraps the ActivityCompiler Command Line Application
    /// </summary>
    public interface IActivityCompilerService
    {
        /// <summary>
        /// Compiles the project.
        /// </summary>
        /// <param name="project">The project to compile.</param>
        /// <param name="referencedAssemblies">The project referenced assemblies.</param>
        /// <param name="publishSettings">The publish settings to use for compilation.</param>
        /// <param name="onProgressChanged">Callback invoked when compilation progress changes.</param>
        /// <param name="cancellationToken">Cancellation token</param>
        Task<int> CompileAsync(IWorkflowProject project, IEnumerable<string> referencedAssemblies, ProjectPublishSettings publishSettings, Action<double?> onProgressChanged, CancellationToken cancellationToken);

        /// <summary>
        /// Cleanup files created by the compiler
        /// </summary>
        /// <param name="project">The project to clean up.</param>        
        void CleanUp(IWorkflowProject project);
    }

}
