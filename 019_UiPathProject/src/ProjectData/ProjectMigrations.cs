/*
 * Extension methods that each lift project data one schema step: WfProjectData_1 to _2, _2 to _3,
 * and _3 to LatestProjectData. Reaching the latest model from older data means applying them in
 * that order. Where no value exists, each step fills Main, versions and runtime options from
 * defaults.
 */
using System.Collections.Generic;

namespace UiPath.Project.ProjectData
{
	internal static class ProjectMigrations
	{
		/// <summary>
		/// Id becomes Name, while Version and ConfigurationOptions are dropped. ToolVersion is
		/// fixed at 17.1 and ProjectVersion at 1.0.0.0. The Dependencies and ExcludedData objects
		/// are shared, not copied, and a null Main becomes the default Process workflow.
		/// </summary>
		public static WfProjectData_2 Migrate(this WfProjectData_1 projData_1)
		{
			return new WfProjectData_2()
			{
				Name = projData_1.Id,
				Description = projData_1.Description,
				Dependencies = projData_1.Dependencies,
				ExcludedData = projData_1.ExcludedData,
				ToolVersion = new System.Version(17, 1),
				ProjectVersion = new System.Version(1, 0, 0, 0),
				Main = projData_1.Main ?? WorkflowProjectDefaults.GetDefaultWorkflow(OutputType.Process),
				RuntimeOptions = new object(),
				PackOptions = new object()
			};
		}

		/// <summary>
		/// Dependencies are copied into a sorted dictionary, whose constructor throws if the source
		/// is null. A missing ToolVersion falls back to the current studio version, and ProjectType
		/// is always Workflow.
		/// </summary>
		public static WfProjectData_3 Migrate(this WfProjectData_2 projData_2)
		{
			var projData3 = new WfProjectData_3()
			{
				Name = projData_2.Name,
				Description = projData_2.Description,
				Dependencies = new SortedDictionary<string, string>(projData_2.Dependencies),
				SchemaVersion = WfProjectData_3.LatestSchemaVersion,
				StudioVersion = projData_2.ToolVersion ?? WorkflowProjectDefaults.GetStudioVersion(),
				ProjectVersion = projData_2.ProjectVersion ?? new ProjectVersion(),
				Main = projData_2.Main ?? WorkflowProjectDefaults.GetDefaultWorkflow(OutputType.Process),
				RuntimeOptions = new RuntimeOptions(),
				ProjectType = WorkflowProjectType.Workflow
			};

			// Only replaces the default excluded set when the old data had one. Otherwise the
			// RuntimeOptions defaults stay in place.
			if (projData_2.ExcludedData != null)
			{
				projData3.RuntimeOptions.ExcludedLoggedData = projData_2.ExcludedData;
			}

			return projData3;
		}

		/// <summary>
		/// StudioVersion is always the current one, not carried over. ProjectType maps as follows:
		/// Business gives the Business profile, anything else Unknown. Library gives OutputType
		/// Library, anything else Process. A null type therefore gives Unknown, Process and the
		/// Robot engine.
		/// </summary>
		public static LatestProjectData Migrate(this WfProjectData_3 projData_3)
		{
			var newProj = new LatestProjectData()
			{
				Name = projData_3.Name,
				Description = projData_3.Description,
				Dependencies = new SortedDictionary<string, string>(projData_3.Dependencies),
				SchemaVersion = ProjectData.LatestProjectData.LatestSchemaVersion,
				StudioVersion = WorkflowProjectDefaults.GetStudioVersion(),
				ProjectVersion = projData_3.ProjectVersion ?? new ProjectVersion(),
				Main = projData_3.Main ?? WorkflowProjectDefaults.GetDefaultWorkflow(OutputType.Process),
				RuntimeOptions = projData_3.RuntimeOptions ?? new RuntimeOptions(),
				ExpressionLanguage = projData_3.ExpressionLanguage,
				WebServices = projData_3.WebServices,
				Arguments = projData_3.Arguments,
				DesignOptions = new DesignOptions
				{
					ProjectProfile = projData_3.ProjectType == WorkflowProjectType.Business ?
						ProjectProfile.Business : ProjectProfile.Unknown,
					OutputType = projData_3.ProjectType == WorkflowProjectType.Library ?
						OutputType.Library : OutputType.Process,
					LibraryOptions = projData_3.LibraryOptions
				}
			};

			// When projData_3.RuntimeOptions is non-null, this sets ExecutionType on that same
			// object, since it is assigned rather than copied.
			newProj.RuntimeOptions.ExecutionType = projData_3.ProjectType == WorkflowProjectType.CommandLine ?
				ExecutionEngine.CommandLine : ExecutionEngine.Robot;

			return newProj;
		}
	}
}
