/*
 * Holds the assemblies that define the core workflow and designer types. It decides whether an
 * assembly is worth scanning for activity registration by checking whether the assembly references
 * any of them.
 */
using System;
using System.Activities.Presentation;
using System.Activities.Presentation.Metadata;
using System.Linq;
using System.Reflection;
using UiPath.Studio.Activities.Api;
using UiPath.Shared;

namespace UiPath.Studio.Workflow.Shared.AssemblyHandling;

public static class ActivityAssemblyUtils
{
    public static readonly Assembly SystemActivitiesMetadata = typeof(MetadataStore).Assembly;
    public static readonly Assembly StudioDesignApi = typeof(IWorkflowDesignApi).Assembly;
    public static readonly Assembly SystemActivities = typeof(System.Activities.Activity).Assembly;
    public static readonly Assembly SystemActivitiesPresentation = typeof(ActivityDesigner).Assembly;
    public static readonly Assembly SystemActivitiesCorePresentation = typeof(System.Activities.Core.Presentation.DesignerMetadata).Assembly;
    public static readonly Assembly UiPathWorkflow = typeof(System.Activities.ActivityBuilder).Assembly;

    /// <summary>
    /// Entries are short names, so a reference to any version of a core assembly counts.
    /// </summary>
    public static readonly string[] CoreActivitiesAssemblies =
    [
        SystemActivities.GetCachedShortName(),
        StudioDesignApi.GetCachedShortName(),
        SystemActivitiesPresentation.GetCachedShortName(),
        SystemActivitiesCorePresentation.GetCachedShortName(),
        UiPathWorkflow.GetCachedShortName(),
    ];

    /// <summary>
    /// True when at least one direct reference equals a core short name, ignoring case; for
    /// example, a reference named system.activities matches System.Activities. Transitive
    /// references are not examined.
    /// </summary>
    public static bool IsRegistrationCandidate(Assembly assembly) =>
        assembly.GetReferencedAssemblies()
            .Select(refAsm => refAsm.Name)
            .Any(refAsm => Array.Exists(CoreActivitiesAssemblies,
                item => string.Equals(refAsm, item, StringComparison.OrdinalIgnoreCase)));
}
