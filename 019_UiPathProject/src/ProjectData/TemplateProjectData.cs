/*
 * Holds template defaults for a new project's name and description, plus the source project's
 * name.
 */
namespace UiPath.Project.ProjectData
{
	public sealed class TemplateProjectData
	{
		public string DefaultProjectDescription { get; set; }
		public string DefaultProjectName { get; set; }
		public string SourceProjectName { get; set; }
	}
}
