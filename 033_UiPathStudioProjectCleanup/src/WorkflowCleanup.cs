/*
 * Rewrites a workflow's imported namespaces and assembly references to what analysis finds in use,
 * plus fixed sets that must be present. Clean stores the path, gets the builder from the subclass,
 * snapshots the initial namespaces and references, then asks the database for the workflow model
 * and the analyzer for used references and unavailable namespaces. It then updates references,
 * namespaces and Visual Basic settings on the builder, and saves through the subclass only if
 * something changed. Per-file state lives in instance fields, so concurrent Clean calls on one
 * instance would overwrite each other.
 */
using System;
using System.Activities;
using System.Activities.Expressions;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.VisualBasic.Activities;
using UiPath.Shared;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.Contracts.CodeAnalysis;
using UiPath.Studio.DataBaseServer.Shared.Extensions;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.Workflow.CodeAnalysis.UnusedPackagesResolver;
using UiPath.Workflow.Operations.Handling;
using WorkflowModel = UiPath.Studio.DataBaseServer.Shared.Models.Workflow.WorkflowModel;

namespace UiPath.Studio.ProjectCleanup
{
    public abstract class WorkflowCleanup : IWorkflowCleanup
    {
        /// <summary>
        /// Added by UpdateNamespaces to every namespace list it writes, unless the analysis reports
        /// them unavailable.
        /// </summary>
        protected static readonly HashSet<string> _enforcedNamespaces = new HashSet<string>
        {
            "System",
            "System.Linq",
            "System.Collections.Generic",
            "System.Collections.ObjectModel"
        };

        /// <summary>
        /// Always kept in the reference list whenever UpdateAssemblyReferences rewrites it.
        /// </summary>
        protected static readonly HashSet<string> _enforcedReferences = new HashSet<string>
        {
            "System.Linq",
            "System.ObjectModel",
            "System.ComponentModel.TypeConverter"
        };

        /// <summary>
        /// Snapshots taken at the start of Clean; the update methods compare against them to detect
        /// changes.
        /// </summary>
        protected IList<string> _initialNamespaces = Array.Empty<string>();
        protected IList<AssemblyReference> _initialReferences = Array.Empty<AssemblyReference>();
        protected IEnumerable<string> _missingReferences = Array.Empty<string>();

        protected string _workflowFilePath;
        protected ActivityBuilder _activityBuilder;

        protected readonly ITextExpressionClassMethods _textExpression;
        private readonly IWorkflowReferencesAnalyzer _workflowReferencesAnalyzer;
        private readonly IProjectReferencedAssembliesResolver _projectReferencedAssembliesResolver;
        private readonly IDataBaseQueryService _dataBaseQueryService;

        protected abstract ActivityBuilder GetActivityBuilder();
        protected abstract Task SaveWorkflow();

        protected WorkflowCleanup(ITextExpressionClassMethods textExpression, IWorkflowReferencesAnalyzer workflowReferencesAnalyzer, IProjectReferencedAssembliesResolver projectReferencedAssembliesResolver, IDataBaseQueryService dataBaseQueryService)
        {
            _textExpression = textExpression;
            _workflowReferencesAnalyzer = workflowReferencesAnalyzer;
            _projectReferencedAssembliesResolver = projectReferencedAssembliesResolver;
            _dataBaseQueryService = dataBaseQueryService;
        }

        /// <summary>
        /// Cleans the packages reference inside a Xaml file providing the 
        /// missing references. The clean process will be done over the file itself.
        /// </summary>
        /// <param name="workflowFilePath">The file that needs to be cleaned</param>
        /// <param name="missingReferences">An aditional params for missings references that needs to be added to cleaned file</param>
        /// <param name="cancellationToken">A cancellationTokens to stop the process</param>
        /// <returns>A <see cref="ReferencesAnalyzeResult"/> representing unavailable namespaces and references themselved</returns>
        public async Task<ReferencesAnalyzeResult> Clean(string workflowFilePath, IEnumerable<string> missingReferences = null, CancellationToken? cancellationToken = default)
        {
            // Any exception is traced and turned into null, so callers get null for both an
            // unreadable workflow and a failed cleanup.
            try
            {
                _workflowFilePath = workflowFilePath;

                _activityBuilder = GetActivityBuilder();
                if (_activityBuilder == null)
                {
                    return null;
                }

                _initialNamespaces = _textExpression.GetNamespacesForImplementation(_activityBuilder);
                _initialReferences = _textExpression.GetReferencesForImplementation(_activityBuilder);
                // Null becomes empty so the later unions do not receive a null source.
                _missingReferences = missingReferences ?? Enumerable.Empty<string>();

                var result = await AnalyzeAssembliesReferences(cancellationToken ?? CancellationToken.None);
                if (result != null)
                {
                    await Clean(result);
                }

                return result;
            }
            catch (Exception ex)
            {
                ex.Trace();
                return null;
            }
        }

        protected async Task Clean(ReferencesAnalyzeResult cleanupResult)
        {
            // All three updates run before the check, so each change is applied; chaining the
            // calls with || would skip the later updates once one returned true.
            var visualBasicSettingsChanged = UpdateVisualBasicSettings();
            var referencesChanged = UpdateAssemblyReferences(cleanupResult.UsedAssembliesReferences);
            var namespacesChanged = UpdateNamespaces(cleanupResult.UnavailableNamespaces);

            if (referencesChanged || namespacesChanged || visualBasicSettingsChanged)
            {
                await SaveWorkflow();
            }
        }

        private bool UpdateVisualBasicSettings()
        {
            if (VisualBasic.GetSettings(_activityBuilder) == null)
            {
                return false;
            }

            // Removing existing Visual Basic settings counts as a change and forces a save.
            VisualBasic.SetSettings(_activityBuilder, null);

            return true;
        }

        private bool UpdateAssemblyReferences(IEnumerable<string> referencedAssembliesNames)
        {
            var initialAssembliesReferences = GetInitialAssembliesReferencesNames();

            // Keeps initial references that still resolve, then adds used, missing and enforced
            // ones, sorted; e.g. initial {A, Zed} with Zed unresolvable and analysis {B} gives A,
            // B and the three enforced names.
            referencedAssembliesNames = _projectReferencedAssembliesResolver.GetValidAssembliesNames(initialAssembliesReferences)
                .Union(referencedAssembliesNames)
                .Union(_missingReferences)
                .Union(_enforcedReferences)
                .Distinct()
                .OrderBy(n => n);

            // Both sequences are distinct and sorted, so element-by-element equality means the set
            // is unchanged and nothing is written.
            if (initialAssembliesReferences.SequenceEqual(referencedAssembliesNames))
            {
                return false;
            }

            var references = ConvertToAssembliesReferences(referencedAssembliesNames);
            _textExpression.SetReferencesForImplementation(_activityBuilder, references);

            return true;
        }

        protected IEnumerable<string> GetInitialAssembliesReferencesNames()
        {
            // Uses simple names so the result is comparable with the resolver's output above.
            return _initialReferences
                .Select(r => r.AssemblyName.Name)
                .Distinct()
                .Where(n => n != null)
                .OrderBy(n => n);
        }

        protected static List<AssemblyReference> ConvertToAssembliesReferences(IEnumerable<string> assembliesNames)
        {
            return assembliesNames
                .Select(n =>
                {
                    try
                    {
                        // The AssemblyName constructor throws on malformed names; such entries are
                        // dropped instead of failing the whole cleanup.
                        return n == null ? null : new AssemblyReference { AssemblyName = new AssemblyName(n) };
                    }
                    catch
                    {
                        return null;
                    }
                })
                .Where(r => r != null)
                .ToList();
        }

        protected virtual bool UpdateNamespaces(IEnumerable<string> notAvailableNamespaces)
        {
            // No rewrite when every enforced namespace is already imported and nothing must be
            // removed.
            if (!_enforcedNamespaces.Except(_initialNamespaces).Any() && !notAvailableNamespaces.Any())
            {
                return false;
            }

            // Example: initial {System, Foo} with Foo unavailable gives System,
            // System.Collections.Generic, System.Collections.ObjectModel, System.Linq.
            var usedNamespaces = _initialNamespaces.Union(_enforcedNamespaces)
                .Distinct()
                .Except(notAvailableNamespaces)
                .OrderBy(n => n)
                .ToList();

            _textExpression.SetNamespacesForImplementation(_activityBuilder, usedNamespaces);

            return true;
        }

        private async Task<ReferencesAnalyzeResult> AnalyzeAssembliesReferences(CancellationToken cancellationToken)
        {
            // If the database returns no model for this path, a fallback model carrying only the
            // file's initial namespaces is analyzed instead.
            var (_, by) = await _dataBaseQueryService.TryGetWorkflowModels(new[] { _workflowFilePath }, cancellationToken);
            var workflowModel = by?.FirstOrDefault() ?? new WorkflowModel
            {
                ImportedNamespaces = _initialNamespaces.ToList()
            };

            // Cancellation is checked only after the database query; returning null makes Clean
            // leave the workflow unchanged.
            if (cancellationToken.IsCancellationRequested)
            {
                return null;
            }

            // Full names of the file's references plus the caller's missing ones form the
            // requested set passed to the resolver.
            var initialReferencesNames = _initialReferences
                .Select(a => a.AssemblyName.FullName)
                .Union(_missingReferences)
                .Distinct();

            var projectReferences = await _projectReferencedAssembliesResolver.GetReferencedAssemblies(initialReferencesNames);

            var workflowReferenceResult = await _workflowReferencesAnalyzer.AnalyzeReferencedAssemblies(workflowModel, projectReferences, cancellationToken);

            return workflowReferenceResult;
        }
    }
}
