/*
 * Produces package bindings for workflow files. It can write a package-level bindings file, write
 * or return bindings grouped per workflow, query bindings while discarding duplicate connections,
 * and clean up a bindings file path. Every asynchronous member takes an optional cancellation
 * token that defaults to none.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Plugin.Workflow.Contracts.PackageBindings;
using UiPath.Studio.Plugin.Workflow.Contracts.PackageBindings.Models;

namespace UiPath.Studio.Workflow.Shared.Interfaces
{
   public interface IPackageBindingsGeneratorService
   {
      Task GeneratePackageBindingsFiles(
         IReadOnlyCollection<string> workflows,
         IReadOnlyCollection<string> cSharpFiles,
         string packageBindingsFilePath,
         string projectDirectoryPath,
         CancellationToken cancellationToken = default);

      /// <summary>
      /// Separates the workflows to generate bindings for from the full list of project workflows,
      /// which is passed alongside them.
      /// </summary>
      Task GeneratePerWorkflowBindingsFile(
         IEnumerable<string> workflowsForBindings,
         IEnumerable<string> allProjectWorkflows,
         string bindingsPerWorkflowFilePath,
         string projectDirectory,
         CancellationToken cancellationToken = default);

      /// <summary>
      /// Takes the same inputs as GeneratePerWorkflowBindingsFile except the output path, and
      /// returns a dictionary from string keys to binding collections instead of writing a file.
      /// </summary>
      Task<Dictionary<string, IReadOnlyCollection<Binding>>> GetPerWorkflowAllBindings(
         IEnumerable<string> workflowsForBindings,
         IEnumerable<string> allProjectWorkflows,
         string projectDirectory,
         CancellationToken cancellationToken = default);

      /// <summary>
      /// Returns two dictionaries keyed by string as a named tuple, one holding results in the
      /// obsolete model and one in the merged model.
      /// </summary>
      Task<(Dictionary<string, IReadOnlyCollection<PackageBindingsJsonModelObsolete>> obsolete,
            Dictionary<string, IReadOnlyCollection<PackageBindingsJsonModel>> merged)>
         QueryBindingsDiscardingDuplicateConnections(IReadOnlyCollection<string> workflows,
                                                     CancellationToken cancellationToken = default);

      void CleanUp(string packageBindingsFilePath);
   }
}
