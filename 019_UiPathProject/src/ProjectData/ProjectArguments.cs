/*
 * Input and output argument lists, both null until assigned.
 */
using System.Collections.Generic;

namespace UiPath.Project.ProjectData
{
	public sealed class ProjectArguments
	{
		public List<ProjectInArgument> Input { get; set; }

		public List<ProjectOutArgument> Output { get; set; }
	}
}
