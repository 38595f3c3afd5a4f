/*
 * Holds the publish-time icon URI, which may be null.
 */
using System;

namespace UiPath.Project.ProjectData
{
	public sealed class PublishData
	{
		public Uri IconUrl { get; set; }
	}
}
