/*
 * Record holding one governed compiler setting: whether compiler optimizations are used.
 */
namespace UiPath.Studio.Contracts.ProjectCompiler;

public sealed record GovernedProjectCompilerSettings
{
    public bool UseCompilerOptimizations { get; set; }
}
