/*
 * Current project model at schema 4.0, which the last ProjectMigrations step produces from
 * WfProjectData_3. Json.NET reads and writes it. The constructor gives every collection an empty
 * instance, and ProjectId changes only through the two id methods or deserialization.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace UiPath.Project.ProjectData;

public sealed class LatestProjectData
{
	/// <summary>
	/// The migration stamps this into SchemaVersion.
	/// </summary>
	public static Version LatestSchemaVersion { get; } = new Version(4, 0);

	public string Name { get; set; }

	/// <summary>
	/// The setter is private, so code outside changes the id only through GenerateProjectId or
	/// SetProjectId. A null id is left out of the JSON.
	/// </summary>
	[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
	public string ProjectId { get; private set; }

	[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
	public string PreviousProjectId { get; set; }

	public string Description { get; set; }
	public string Main { get; set; }

	/// <summary>
	/// Sorted keys give a stable order when written.
	/// </summary>
	public SortedDictionary<string, string> Dependencies { get; set; }

	public List<ProjectWebServiceData> WebServices { get; set; }

	public ICollection<ProjectEntitiesStoreData> EntitiesStores { get; set; }

	[JsonConverter(typeof(VersionConverter))]
	public Version SchemaVersion { get; set; }

	[JsonConverter(typeof(VersionConverter))]
	public Version StudioVersion { get; set; }

	[JsonConverter(typeof(ProjectVersionConvertor))]
	public ProjectVersion ProjectVersion { get; set; }

	public ProjectArguments Arguments { get; set; }

	[JsonConverter(typeof(StringEnumConverter))]
	public ExpressionLanguage ExpressionLanguage { get; set; }

	public RuntimeOptions RuntimeOptions { get; set; } = new RuntimeOptions();
	public DesignOptions DesignOptions { get; set; } = new DesignOptions();
	/// <summary>
	/// Get-only, so the instance made here is always the one held, and callers change its members
	/// instead.
	/// </summary>
	public TemplateProjectData TemplateProjectData { get; } = new TemplateProjectData();
	public PublishData PublishData { get; } = new PublishData();

	public List<EntryPoint> EntryPoints { get; set; }
	public bool IsTemplate { get; set; }

	/// <summary>
	/// Json.NET calls this by naming convention. A null or empty list gives false, because null
	/// &gt; 0 is false, so the property is omitted from output.
	/// </summary>
	public bool ShouldSerializeEntryPoints()
	{
		return this.EntryPoints?.Count > 0;
	}

	/// <summary>
	/// Runtime of the project
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public UiPath.Shared.TargetFramework TargetFramework { get; set; }

	[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
	public string CoverageMergeWorkflowPath { get; set; }

	[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
	public string PerformanceTestingBootloaderPath { get; set; }

	public string AutomationHubIdeaUrl { get; set; }

	/// <summary>
	/// Leaves every collection empty rather than null on a new object.
	/// </summary>
	public LatestProjectData()
	{
		WebServices = new List<ProjectWebServiceData>();
		EntitiesStores = new List<ProjectEntitiesStoreData>();
		EntryPoints = new List<EntryPoint>();
		Dependencies = new SortedDictionary<string, string>();
	}

	/// <summary>
	/// Assigns the new id and returns that same string.
	/// </summary>
	public string GenerateProjectId()
	{
		return ProjectId = Guid.NewGuid().ToString();
	}

	/// <summary>
	/// Stores the Guid in its default hyphenated text form and returns it.
	/// </summary>
	public string SetProjectId(Guid projectId)
	{
		return ProjectId = projectId.ToString();
	}
}
