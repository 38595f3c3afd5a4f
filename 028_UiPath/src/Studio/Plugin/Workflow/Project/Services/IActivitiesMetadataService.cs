/*
 * Describes a project's store of activity package metadata: Initialize fills it from a context,
 * and the Get...FromMetadata members read what that initialization produced. Results come back as
 * assembly metadata entries, package bindings, designer factory types keyed by string, and
 * workflow designer API registrations. The per-assembly lookups follow the Try pattern and report
 * success through their bool result. The flags on Initialize let a caller skip factory setup and
 * cache regeneration, or skip loading resources.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using UiPath.Studio.Activities.Api;
using UiPath.Studio.Shared.Assemblies;
using UiPath.Studio.Workflow.ActivitiesMetadata;
using UiPath.Studio.Workflow.ProjectActivities.Processor.Models;
using UiPath.Studio.Workflow.Shared.ActivitiesMetadata;
using UiPath.StudioWeb.StudioCommon.Bindings;
using UiPath.Studio.ActivitiesInformation;

namespace UiPath.Studio.Plugin.Workflow.Project.Services
{
    /// <summary>
    /// GetActivitiesFactoriesFromMetadata returns a ConcurrentDictionary, a mutable type that
    /// tolerates concurrent reads and writes. GetApiRegistrationsFromMetadata returns a read-only
    /// collection type, which gives callers no way to add or remove entries. The two Try methods
    /// use different keys: TryGetResources takes an assembly info object, while
    /// TryGetMetadataForAssembly takes an assembly info name string. Callers should use the out
    /// value only when the method returns true, since the contract defines no value for the false
    /// case.
    /// </summary>
    public interface IActivitiesMetadataService
    {
        /// <summary>
        /// Initializes all managed activities assemblies with related metadata.
        /// `UiPath.Activities.System` is initialized without the usage of cache
        /// because this call is usually made when the activities are already in memory
        /// and the local cache cannot optimize the initialization time.
        /// All the other external assemblies are initialized via caching or resource deserialization.
        /// </summary>
        /// <param name="context">The context for retrieving activities metadata.</param>
        /// <param name="initializeActivitiesFactories"> Whether to initialize the factories and regenerate the cache or not.</param>
        /// <param name="loadResources">Whether to populate the resources property from the activities metadata or not.</param>
        void Initialize(ActivitiesMetadataContext context, bool initializeActivitiesFactories = true, bool loadResources = true);

        /// <summary>
        /// Retrieves the activities package bindings metadata for the project.
        /// </summary>
        IEnumerable<ActivityPackageBindings> GetBindingsMetadata();

        /// <summary>
        /// Retrieves the metadata for the project.
        /// </summary>
        IEnumerable<ActivitiesAssemblyInformation> GetActivitiesMetadata();

        /// <summary>
        /// Gets the factory methods used for the Designer from the metadata.
        /// </summary>
        ConcurrentDictionary<string, Type> GetActivitiesFactoriesFromMetadata();

        /// <summary>
        /// Gets the custom Workflow Designer API registrations from the initialized metadata.
        /// </summary>
        /// <returns>The list of registrations.</returns>
        IReadOnlyCollection<IRegisterWorkflowDesignApi> GetApiRegistrationsFromMetadata();

        /// <summary>
        /// Tries to get the activities metadata resources for the provided assembly.
        /// </summary>
        /// <param name="activitiesAssembly">The assembly.</param>
        /// <param name="resources">The resources.</param>
        /// <returns>True if the resources were successfully retrieved, false otherwise.</returns>
        bool TryGetResources(IAssemblyInfo activitiesAssembly, out ActivitiesResources resources);

        /// <summary>
        /// Tries to get the metadata for the provided activities metadata assembly name.
        /// </summary>
        /// <param name="assemblyInfoName">The assembly info name of the metadata.</param>
        /// <param name="activitiesAssemblyInformation">The activities metadata.</param>
        /// <returns>True if the metadata was successfully retrieved, false otherwise.</returns>
        bool TryGetMetadataForAssembly(string assemblyInfoName, out ActivitiesAssemblyInformation activitiesAssemblyInformation);
    }
}
