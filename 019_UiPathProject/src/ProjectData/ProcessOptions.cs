/*
 * Holds a set of ignored file names, created empty and never replaced.
 */
using System.Collections.Generic;

namespace UiPath.Project.ProjectData
{
	public sealed class ProcessOptions
	{
		public HashSet<string> IgnoredFiles { get; }

		public ProcessOptions()
		{
			this.IgnoredFiles = new HashSet<string>();
		}
	}
}
