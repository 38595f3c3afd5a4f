using Microsoft.CodeAnalysis;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;

/// <summary>
/// A context object containing source code files and assembly paths being used to operate on temporary compilation.
/// </summary>
public class SemanticModelContext
{
    public IEnumerable<CodeSourceFile> SourceFiles { get; }
    public IEnumerable<string> AssembliesPaths { get; }
    public bool StartIfNotReady { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="SemanticModelContext"/> class.
    /// </summary>
    /// <param name="sourceFiles">The source code files to be analyzed.</param>
    /// <param name="startIfNoReady">Determines if the Workspace should start the initialization. If <see langword="false"/> it will returned a pending task.</param>
    public SemanticModelContext(IEnumerable<CodeSourceFile> sourceFiles, bool startIfNoReady = false) : this(sourceFiles,startIfNoReady, Array.Empty<string>())
    {
    }

    public SemanticModelContext(IEnumerable<CodeSourceFile> sourceFiles, IEnumerable<string> assembliesPaths) : this(sourceFiles, false, assembliesPaths)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SemanticModelContext"/> class.
    /// </summary>
    /// <param name="sourceFiles">The source code files to be analyzed.</param>
    /// <param name="startIfNoReady">Determines if the Workspace should start the initialization. If <see langword="false"/> it will returned a pending task.</param>
    /// <param name="assembliesPaths">Assembly paths need to be added in order to properly create the compilation model. Omitting system paths is safe</param>
    public SemanticModelContext(IEnumerable<CodeSourceFile> sourceFiles, bool startIfNoReady, IEnumerable<string> assembliesPaths)
    {
        StartIfNotReady = startIfNoReady;
        AssembliesPaths = assembliesPaths;
        SourceFiles = sourceFiles;
    }
}
