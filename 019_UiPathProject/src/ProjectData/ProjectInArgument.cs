/*
 * Describes one input argument: name, label, tooltip, type name, required flag and default value.
 * Clone copies every property, and since each is a string or value type, the copy shares nothing
 * mutable.
 */
using System;

namespace UiPath.Project.ProjectData
{
	public sealed class ProjectInArgument : ICloneable
	{
		public string Name { get; set; }
		public string DisplayName { get; set; }
		public string Tooltip { get; set; }
		public string Type { get; set; }
		public bool Required { get; set; }
		public bool HasDefault { get; set; }
		public bool? IsExpression { get; set; }
		public string DefaultValue { get; set; }

		public object Clone()
		{
			return new ProjectInArgument()
			{
				Name = Name,
				Type = Type,
				DisplayName = DisplayName,
				Tooltip = Tooltip,
				Required = Required,
				HasDefault = HasDefault,
				DefaultValue = DefaultValue,
				IsExpression = IsExpression
			};
		}
	}
}
