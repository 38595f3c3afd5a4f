namespace UiPath.Studio.Shared.Assemblies
{
    /// <summary>Collects the providers of a project's own assemblies (coded workflows, jit types).</summary>
    public interface IProjectAssemblyAssistant
    {
        void RegisterProjectAssemblyProvider(IProjectAssemblyProvider provider);
    }
}
