/*
 * Contracts for finding unused packages. The resolver weighs workflows and code source files
 * against packages with their dependencies and returns a package list asynchronously. The analyzer
 * examines one workflow's assembly references against all referenced assemblies. Both methods
 * accept a CancellationToken.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.Workflow.CodeAnalysis.UnusedPackagesResolver.Models;
using UiPath.Studio.Contracts.CodeAnalysis;

namespace UiPath.Studio.Workflow.CodeAnalysis.UnusedPackagesResolver
{
    public interface IUnusedPackagesResolver
    {
        Task<List<PackageWithDependencies>> GetUnusedPackages(IReadOnlyCollection<IWorkflowModel> workflows,
            IReadOnlyCollection<ICodeSourceFileModel> codeSourceFiles, IReadOnlyCollection<PackageWithDependencies> packages, CancellationToken cancellationToken);
    }

    public interface IWorkflowReferencesAnalyzer
    {
        Task<ReferencesAnalyzeResult> AnalyzeReferencedAssemblies(IWorkflowModel workflow, IEnumerable<Assembly> allReferencedAssemblies, CancellationToken cancellationToken);
    }
}
