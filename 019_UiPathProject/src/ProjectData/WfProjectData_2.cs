/*
 * Second schema. PackOptions and RuntimeOptions are untyped objects that its Migrate step ignores.
 * ToolVersion becomes StudioVersion, and ExcludedData moves into RuntimeOptions.
 */
using System.Collections.Generic;

namespace UiPath.Project.ProjectData
{
	internal sealed class WfProjectData_2
	{
		public string Name { get; set; }

		public string Description { get; set; }

		public string Main { get; set; }

		public Dictionary<string, string> Dependencies { get; set; }

		public HashSet<string> ExcludedData { get; set; }

		public System.Version ToolVersion { get; set; }

		public System.Version ProjectVersion { get; set; }

		public object PackOptions { get; set; }

		public object RuntimeOptions { get; set; }
	}
}
