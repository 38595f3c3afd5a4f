/*
 * Describes one output argument by name, label, tooltip and type name. Clone copies all four into
 * a new instance.
 */
using System;

namespace UiPath.Project.ProjectData
{
	public sealed class ProjectOutArgument : ICloneable
	{
		public string Name { get; set; }
		public string DisplayName { get; set; }
		public string Tooltip { get; set; }
		public string Type { get; set; }

		public object Clone()
		{
			return new ProjectOutArgument()
			{
				Name = Name,
				Type = Type,
				Tooltip = Tooltip,
				DisplayName = DisplayName
			};
		}
	}
}
