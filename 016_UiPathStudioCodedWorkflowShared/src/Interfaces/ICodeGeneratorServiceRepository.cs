using System;
using System.Threading.Tasks;
using UiPath.Studio.CodedWorkflow.Shared.Enums;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

/// <summary>
/// Repository giving access to the registered code generators
/// </summary>
public interface ICodeGeneratorServiceRepository
{
    /// <summary>
    /// Gets the generator of the specified type
    /// </summary>
    /// <typeparam name="T">The generator type</typeparam>
    /// <returns>The generator</returns>
    T GetGenerator<T>() where T : class;

    /// <summary>
    /// Generates code with the generator registered for the specified code generation type
    /// </summary>
    /// <param name="codeGenerationType">The type of code to generate</param>
    /// <param name="generateCodeOptions">Specifies options for code generation</param>
    /// <returns>The code generation response</returns>
    Task<GenerateCodeResponse> GenerateCodeAsync(CodeGenerationType codeGenerationType, GenerateCodeOptions generateCodeOptions);

    /// <summary>
    /// Gets the generator registered for the specified code generation type
    /// </summary>
    /// <param name="codeGenerationType">The type of code to generate</param>
    /// <returns>The generator</returns>
    ICodeGeneratorService GetGenerator(CodeGenerationType codeGenerationType);

    /// <summary>
    /// Event triggered when the file of a generator has changed
    /// </summary>
    event EventHandler<ICodeGeneratorService> GeneratorFileChanged;
}
