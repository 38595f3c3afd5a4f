/*
 * Holds a project's design-time settings as a Json.NET-serialized object: library and process
 * options, profile, output type, per-file metadata and a few flags. Converters on single
 * properties choose how each value is read and written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UiPath.Project.ProjectData.Metadata;

namespace UiPath.Project.ProjectData
{
	public sealed class DesignOptions
	{
		public LibraryOptions LibraryOptions { get; set; } = new LibraryOptions();
		public ProcessOptions ProcessOptions { get; set; } = new ProcessOptions();

		/// <summary>
		/// Chains to the list constructor so FileInfoCollection starts as an empty list rather than
		/// null.
		/// </summary>
		public DesignOptions()
			: this(new List<ProjectFileInfo>())
		{
		}
		
		public DesignOptions(List<ProjectFileInfo> fileInfos)
		{
			// Stores the caller's list itself, so later changes to that list show here.
			FileInfoCollection = fileInfos;
		}

		[JsonConverter(typeof(ProjectProfileConverter))]
		public ProjectProfile ProjectProfile { get; set; }

		[JsonConverter(typeof(StringEnumConverter))]
		public OutputType OutputType { get; set; }

		[JsonProperty(ItemConverterType = typeof(ProjectFileInfoConverter))]
		public List<ProjectFileInfo> FileInfoCollection { get; set; }

		/// <summary>
		/// With IgnoreAndPopulate, Json.NET sets true when the JSON omits this field and leaves it
		/// out when writing true. A plain new DesignOptions() still holds false.
		/// </summary>
		[Obsolete("Do not use this property into activity behaviour. In the future, the default value for new projects will be Modern one.")]
		[DefaultValue(true)]
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate)]
		public bool ModernBehavior { get; set; }

		public bool SaveToCloud { get; set; }
	}
}
