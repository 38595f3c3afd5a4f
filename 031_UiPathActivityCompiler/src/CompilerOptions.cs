/*
 * Bundles the inputs for a workflow compilation (compilation options, fixed assemblies keyed by
 * name, mapper documents and the workflows to compile) into one read-only object.
 */
using System.Collections.Generic;
using System.Reflection;
using UiPath.WorkflowProcessor.Common.Interfaces;

namespace UiPath.ActivityCompiler
{
	public class CompilerOptions
	{
		/// <summary>
		/// Stores each argument as given, with no null checks or copying, so lazy sequences are
		/// re-enumerated every time they are read.
		/// </summary>
		public CompilerOptions(CompilationOptions compilationOptions, IEnumerable<KeyValuePair<string, Assembly>> fixedAssemblies, IEnumerable<IWorkflowDocument> mapperEntries, IEnumerable<IWorkflowDocument> workflowsToCompile)
		{
			CompilationOptions = compilationOptions;
			this.FixedAssemblies = fixedAssemblies;
			this.MapperEntries = mapperEntries;
			this.WorkflowsToCompile = workflowsToCompile;
		}

		public CompilationOptions CompilationOptions { get; }

		public IEnumerable<KeyValuePair<string, Assembly>> FixedAssemblies { get; }
		public IEnumerable<IWorkflowDocument> MapperEntries { get; }
		public IEnumerable<IWorkflowDocument> WorkflowsToCompile { get; }

		/// <summary>
		/// Falls back to an empty list so callers can enumerate without a null check.
		/// </summary>
		public IEnumerable<string> SourceFiles => CompilationOptions.SourceFiles ?? new List<string>();
	}

}
