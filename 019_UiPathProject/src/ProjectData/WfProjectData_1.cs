/*
 * First project schema, used only as input to the first Migrate step. That step turns Id into Name
 * and does not carry Version or ConfigurationOptions forward.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Project.ProjectData
{
	internal sealed class WfProjectData_1
	{
		public string Description { get; set; }

		public Version Version { get; set; }

		public string Main { get; set; }

		public string Id { get; set; }

		public Dictionary<string, string> Dependencies { get; set; }

		public Dictionary<string, object> ConfigurationOptions { get; set; }

		public HashSet<string> ExcludedData { get; set; }
	}
}
