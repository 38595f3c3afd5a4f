/*
 * Adapts an AssemblyLoadContext supplied by the caller to the analyzer's assembly-loader
 * interface. The rule and workflow assembly lists are both rebuilt from whatever assemblies the
 * context holds at call time, so they grow as name-based loading adds more. Bin resolution,
 * metadata registration and loading by path string do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using UiPath.Shared;
using UiPath.Studio.Analyzer.AssemblyLoading;

namespace UiPath.Workflow.StandaloneAnalyzer.Local
{
    // ReSharper disable once InconsistentNaming
    internal class AssemblyLoaderWithLoadContext : IAssemblyLoader
    {
        private readonly AssemblyLoadContext _loadContext;

        public AssemblyLoaderWithLoadContext(AssemblyLoadContext loadContext)
        {
            _loadContext = loadContext;
        }

        public void EnableBinResolver()
        {
            // not needed
        }

        public IList<System.Activities.Expressions.AssemblyReference> GetRuleAssemblies()
        {
            // Rules see exactly the same assemblies as workflows.
            return GetWorkflowAssemblies();
        }

        public IList<System.Activities.Expressions.AssemblyReference> GetWorkflowAssemblies()
        {
            return _loadContext
                .Assemblies
                .Select(s => new System.Activities.Expressions.AssemblyReference { Assembly = s, AssemblyName = s.GetName() })
                .ToList();
        }

        /// <summary>
        /// Path strings are ignored; only the AssemblyName overload loads anything.
        /// </summary>
        public void LoadAssemblies(string[] assemblies)
        {
        }

        public void LoadAssemblies(IEnumerable<AssemblyName> assemblies)
        {
            foreach (var assemblyName in assemblies)
            {
                // A failed load is traced and skipped so the remaining names still get loaded.
                try
                {
                    _loadContext.LoadFromAssemblyName(assemblyName);
                }
                catch (Exception ex)
                {
                    ex.Trace(nameof(LoadAssemblies));
                }
            }
        }

        public void RegisterDefaultMetadata(string profileKey)
        {
            // not needed
        }
    }
}
