using System.Threading.Tasks;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

/// <summary>
/// Interface for generating C# code for different components
/// </summary>
public interface ICodeGeneratorService
{
    /// <summary>
    /// Determines whether code can be generated based on the specified options
    /// </summary>
    /// <param name="projectDirectory">The project to check</param>
    /// <returns></returns>
    bool CanGenerate(string projectDirectory);
    /// <summary>
    /// Generates code based on the specified options
    /// </summary>
    /// <param name="codeOptions">Specifies options for code generation</param>
    /// <returns>The contents of the code file as a string wrapped in a code generation response</returns>
    Task<GenerateCodeResponse> GenerateCodeAsync(GenerateCodeOptions codeOptions);

    /// <summary>
    /// Gets the output path for the generated file
    /// </summary>
    /// <param name="targetDirectory">The target directory</param>
    /// <returns>A path relative to the <paramref name="targetDirectory "/></returns>
    string GetOutputPath(string targetDirectory);
}
