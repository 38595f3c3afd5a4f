namespace UiPath.WorkflowCompiler.Core.Services;

public interface IStudioAssemblyInfo
{
    Version Version { get; }
}
