/*
 * Holds a set of private workflow names, created empty and never replaced.
 */
using System.Collections.Generic;

namespace UiPath.Project.ProjectData
{
	public sealed class LibraryOptions
	{
		public HashSet<string> PrivateWorkflows { get; }

		public LibraryOptions()
		{
			this.PrivateWorkflows = new HashSet<string>();
		}
	}
}
