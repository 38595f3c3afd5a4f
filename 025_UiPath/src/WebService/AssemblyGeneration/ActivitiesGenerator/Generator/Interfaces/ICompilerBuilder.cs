/*
 * Fluent contract for compiling source code with embedded resources into a GenerationResult; each
 * With* method returns the concrete CompilerBuilder, so debug output, file system, assembly name
 * and references can be chained before Compile.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using Microsoft.CodeAnalysis;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces
{
    public interface ICompilerBuilder
    {
        /// <summary>
        /// Compiles the code based
        /// </summary>
        GenerationResult Compile(string code, IEnumerable<ResourceDescription> resources);

        /// <summary>
        /// The compilation will contain debugging information
        /// </summary>
        CompilerBuilder WithDebug(bool includeDebug);
        CompilerBuilder WithFileSystem(IFileSystem fileSystem);
        CompilerBuilder WithAssemblyName(string assemblyName);
        CompilerBuilder WithAssemblyReferenceNames(string[] assemblyReferenceNames);
    }
}
