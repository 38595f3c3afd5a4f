/*
 * Holds the assemblies of the workflow runtime, the design API and the designer libraries, and
 * reports whether a given assembly directly references any of the core ones by short name.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Activities;
using UiPath.Shared;
using System.Activities.Core.Presentation;
using UiPath.Studio.Activities.Api;
using System.Activities.Presentation;
using System.Activities.Presentation.Metadata;
using Assembly = System.Reflection.Assembly;

namespace UiPath.Studio.Workflow.Shared.AssemblyHandling
{
	public static class ActivityAssemblyUtils
	{
		public static readonly Assembly SystemActivitiesMetadata = typeof(MetadataStore).Assembly;
		public static readonly Assembly StudioDesignApi = typeof(IWorkflowDesignApi).Assembly;
		public static readonly Assembly SystemActivities = typeof(Activity).Assembly;
		public static readonly Assembly SystemActivitiesPresentation = typeof(ActivityDesigner).Assembly;
		public static readonly Assembly SystemActivitiesCorePresentation = typeof(DesignerMetadata).Assembly;
		public static readonly Assembly UiPathWorkflow = typeof(ActivityBuilder).Assembly;

		/// <summary>
		/// Five short names; the metadata store assembly is not in this list, so referencing only
		/// that assembly does not make an assembly a candidate.
		/// </summary>
		public static readonly String[] CoreActivitiesAssemblies = {
			AssemblyNameCache.GetCachedShortName(SystemActivities),
			AssemblyNameCache.GetCachedShortName(StudioDesignApi),
			AssemblyNameCache.GetCachedShortName(SystemActivitiesPresentation),
			AssemblyNameCache.GetCachedShortName(SystemActivitiesCorePresentation),
			AssemblyNameCache.GetCachedShortName(UiPathWorkflow)
		};

		/// <summary>
		/// Only direct references are examined, and names are compared case-insensitively; for
		/// example, a reference named system.activities matches.
		/// </summary>
		public static Boolean IsRegistrationCandidate(Assembly assembly)
		{
			var references = assembly.GetReferencedAssemblies();

			return references.Select(refAsm => refAsm.Name)
				.Any(refAsm => Array.Exists(CoreActivitiesAssemblies, item => string.Equals(refAsm, item, StringComparison.OrdinalIgnoreCase)));

		}
	}
}
