/*
 * Gathers the namespaces and service types that coded-workflow libraries register, plus library
 * runner types, by reflecting over a project's assemblies. Every public getter rescans the given
 * assemblies, stores the results in the three fields and returns those fields, so callers get
 * whatever the latest scan left. Scan failures are traced and swallowed, and the previous results
 * stay in place; these start as empty collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

using UiPath.CodedWorkflows;
using UiPath.CodedWorkflows.Utils;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

internal class CodedWorkflowServicesProvider : ICodedWorkflowServicesProvider
{
    private IEnumerable<string> _imports;
    private IDictionary<string, Type> _serviceTypes;
    private IEnumerable<Type> _librariesWithServicesNames;

    public CodedWorkflowServicesProvider()
    {
        _imports = new HashSet<string>();
        _serviceTypes = new Dictionary<string, Type>();
        _librariesWithServicesNames = new HashSet<Type>();
    }

    public IEnumerable<string> GetServicesImports(ICodedWorkflowProjectAssemblyProvider assemblyContainer)
    {
        StoreCodedImportsAndServiceTypes(assemblyContainer.Assemblies);
        return _imports;
    }

    public IDictionary<string, Type> GetServicesTypes(ICodedWorkflowProjectAssemblyProvider assemblyContainer)
    {
        StoreCodedImportsAndServiceTypes(assemblyContainer.Assemblies);
        return _serviceTypes;
    }

    public (IEnumerable<string> imports, IDictionary<string, Type> servicesTypes) GetServicesTypesAndImports(ICodedWorkflowProjectAssemblyProvider assemblyContainer)
    {
        StoreCodedImportsAndServiceTypes(assemblyContainer.Assemblies);
        return (_imports, _serviceTypes);
    }

    public IEnumerable<Type> GetLibrariesWithServicesNames(ICodedWorkflowProjectAssemblyProvider assemblyContainer)
    {
        StoreCodedImportsAndServiceTypes(assemblyContainer.Assemblies);
        return _librariesWithServicesNames;
    }

    private void StoreCodedImportsAndServiceTypes(IEnumerable<Assembly> assemblies)
    {
        try
        {
            // Any exception, such as the coded-workflows assembly failing to load, is traced, and
            // the fields keep their earlier values.
            StoreCodedImportsAndServiceTypesUnsafe(assemblies);
        }
        catch (Exception e)
        {
            e.Trace("UiPath.CodedWorkflows.dll not loaded.");
        }
    }

    private void StoreCodedImportsAndServiceTypesUnsafe(IEnumerable<Assembly> assemblies)
    {
        var (imports, serviceTypes) = GetCodedImportsAndServiceTypesUnsafe(assemblies);

        // Both fields are replaced only after the whole scan returns. A scan that throws changes
        // neither.
        _imports = imports;
        _serviceTypes = serviceTypes;

        // When the feature is off, the library list is not touched, so it stays empty or keeps an
        // earlier result.
        if (CodedWorkflowsInformation.HasFeature("LibraryAsServiceV2"))
        {
            _librariesWithServicesNames = GetCodedLibraryServicesTypesUnsafe(assemblies);
        }
    }

    /// <summary>
    /// NoInlining keeps this method compiled separately from its caller. The types it references
    /// are therefore resolved only when it is called, which happens inside the caller's try block.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static (IEnumerable<string> Imports, IDictionary<string, Type> ServiceTypes) GetCodedImportsAndServiceTypesUnsafe(IEnumerable<Assembly> assemblies)
    {
        var codedWorkflowsApiTypes = assemblies
            .Select(a => a.GetCodedWorkflowsApiType())
            .Where(a => a != null)
            .ToImmutableArray();

        var imports = new HashSet<string>();
        var serviceTypes = new Dictionary<string, Type>();

        foreach (var type in codedWorkflowsApiTypes)
        {
            try
            {
                // A type that does not implement ICodedWorkflowsServiceRegistry gives null here.
                // The exception that follows is traced, and the loop moves on to the next type.
                var servicesApi = Activator.CreateInstance(type) as ICodedWorkflowsServiceRegistry;
                foreach (var import in servicesApi.AutoImportedNamespaces)
                {
                    imports.Add(import);
                }

                foreach (var serviceType in servicesApi.AutoImportedTypes)
                {
                    // Dictionary.Add throws on a key that is already registered. That skips the
                    // rest of this registry's types but keeps the ones added before it.
                    serviceTypes.Add(serviceType.Key, serviceType.Value);
                }
            }
            catch (Exception e)
            {
                e.Trace();
            }
        }

        return (imports, serviceTypes);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static IEnumerable<Type> GetCodedLibraryServicesTypesUnsafe(IEnumerable<Assembly> assemblies)
        => assemblies
            .Select(a => a.GetWorkflowRunnerServiceType())
            .Where(a => a != null)
            .ToList();
}
