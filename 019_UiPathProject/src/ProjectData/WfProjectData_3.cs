/*
 * Third project schema, the input to the final Migrate step. Its ProjectType decides the profile,
 * output type and execution engine of the latest model. Json.NET reads versions through converters
 * and enums by name.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Project.ProjectData;

internal sealed class WfProjectData_3
{
	/// <summary>
	/// The _2 to _3 migration stamps this value as SchemaVersion.
	/// </summary>
	public static Version LatestSchemaVersion { get; } = new Version(3, 2);

	/// <summary>
	/// Gives freshly created objects non-null LibraryOptions and WebServices, which the final step
	/// passes on as they are.
	/// </summary>
	public WfProjectData_3()
	{
		this.LibraryOptions = new LibraryOptions();
		this.WebServices = new List<ProjectWebServiceData>();
	}

	public string Name { get; set; }

	public string Description { get; set; }

	public string Main { get; set; }

	public SortedDictionary<string, string> Dependencies { get; set; }

	[JsonConverter(typeof(VersionConverter))]
	public Version SchemaVersion { get; set; }

	[JsonConverter(typeof(VersionConverter))]
	public Version StudioVersion { get; set; }

	[JsonConverter(typeof(ProjectVersionConvertor))]
	public ProjectVersion ProjectVersion { get; set; }

	public RuntimeOptions RuntimeOptions { get; set; }

	/// <summary>
	/// Nullable. Null falls into the default branches of the final migration: profile Unknown,
	/// output Process and engine Robot.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public WorkflowProjectType? ProjectType { get; set; }
	public LibraryOptions LibraryOptions { get; set; }

	public ProjectArguments Arguments { get; set; }

	public List<ProjectWebServiceData> WebServices { get; set; }

	[JsonConverter(typeof(StringEnumConverter))]
	public ExpressionLanguage ExpressionLanguage { get; set; }
}
