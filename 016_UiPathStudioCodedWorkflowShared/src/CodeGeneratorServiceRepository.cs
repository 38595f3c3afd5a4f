/*
 * Holds one instance of each of the six code generators and finds them either by interface type or
 * by CodeGenerationType. GenerateCodeAsync maps the type to a generator and awaits its output. It
 * then raises GeneratorFileChanged with that generator, so subscribers learn which generator just
 * ran. The generators are set in the constructor and never replaced.
 */
using System;
using System.Threading.Tasks;

using UiPath.Studio.CodedWorkflow.Shared.Connections.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Enums;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared;

public class CodeGeneratorServiceRepository : ICodeGeneratorServiceRepository
{
    private readonly IObjectRepositoryCodeGeneratorService _objectRepositoryCodeGenerator;
    private readonly ICodedWorkflowInvokeExtensionGenerator _workflowInvokeExtensionGenerator;
    private readonly ICodeServicesGeneratorService _codeServicesGenerator;
    private readonly IConnectionsManagerGeneratorService _connectionsManagerGenerator;
    private readonly IEntrypointCodeGeneratorServiceV2 _entryPointGeneratorServiceV2;
    private readonly IConnectionsFactoryGeneratorService _connectionsFactoryGenerator;
    /// <summary>
    /// Raised only after a generation finishes without throwing. The sender is this repository and
    /// the argument is the generator that ran.
    /// </summary>
    public event EventHandler<ICodeGeneratorService> GeneratorFileChanged;

    public CodeGeneratorServiceRepository(
    IObjectRepositoryCodeGeneratorService objectRepositoryCodeGenerator,
    ICodedWorkflowInvokeExtensionGenerator workflowInvokeExtensionGenerator,
    ICodeServicesGeneratorService codeServicesGenerator,
    IConnectionsManagerGeneratorService connectionsManagerGenerator,
    IEntrypointCodeGeneratorServiceV2 entryPointGeneratorServiceV2,
    IConnectionsFactoryGeneratorService connectionsFactoryGenerator)
    {
        _objectRepositoryCodeGenerator = objectRepositoryCodeGenerator;
        _workflowInvokeExtensionGenerator = workflowInvokeExtensionGenerator;
        _codeServicesGenerator = codeServicesGenerator;
        _connectionsManagerGenerator = connectionsManagerGenerator;
        _entryPointGeneratorServiceV2 = entryPointGeneratorServiceV2;
        _connectionsFactoryGenerator = connectionsFactoryGenerator;
    }
    public T GetGenerator<T>() where T : class
    {
        // Matching uses the simple type name, so the namespace is ignored. If a name matches but
        // the stored generator does not implement T, the as cast returns null instead of throwing.
        // Names other than the six listed throw InvalidOperationException.
        return typeof(T).Name switch
        {
            "IObjectRepositoryCodeGeneratorService" => _objectRepositoryCodeGenerator as T,
            "ICodedWorkflowInvokeExtensionGenerator" => _workflowInvokeExtensionGenerator as T,
            "ICodeServicesGeneratorService" => _codeServicesGenerator as T,
            "IConnectionsFactoryGeneratorService" => _connectionsFactoryGenerator as T,
            "IConnectionsManagerGeneratorService" => _connectionsManagerGenerator as T,
            "IEntrypointCodeGeneratorServiceV2" => _entryPointGeneratorServiceV2 as T,
            _ => throw new InvalidOperationException($"The generator {typeof(T)} could not be found in registered list of generators"),
        };
    }

    public async Task<GenerateCodeResponse> GenerateCodeAsync(CodeGenerationType codeGenerationType, GenerateCodeOptions generateCodeOptions)
    {
        var serviceToRun = GetGenerator(codeGenerationType);

        // If the generator throws, the exception reaches the caller and the event below is not
        // raised.
        var res = await serviceToRun.GenerateCodeAsync(generateCodeOptions);

        GeneratorFileChanged?.Invoke(this, serviceToRun);
        return res;
    }

    public ICodeGeneratorService GetGenerator(CodeGenerationType codeGenerationType)
    {
        // Only these six values are mapped. Any other CodeGenerationType value throws
        // InvalidOperationException, which GenerateCodeAsync passes on before any generation
        // starts.
        return codeGenerationType switch
        {
            CodeGenerationType.CodedWorkflowsServicesFile => _codeServicesGenerator,
            CodeGenerationType.ObjectRepositoryGeneratorType => _objectRepositoryCodeGenerator,
            CodeGenerationType.ConnectionsManagerFile => _connectionsManagerGenerator,
            CodeGenerationType.ExtensionRunWorkflowFile => _workflowInvokeExtensionGenerator,
            CodeGenerationType.EntryPointEnricherFileV2 => _entryPointGeneratorServiceV2,
            CodeGenerationType.ConnectionsFactoryFile => _connectionsFactoryGenerator,
            _ => throw new InvalidOperationException($"The generator {codeGenerationType} could not be found in registered list of generators"),
        };
    }
}
