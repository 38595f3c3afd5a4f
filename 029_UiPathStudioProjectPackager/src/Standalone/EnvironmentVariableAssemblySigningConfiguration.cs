using UiPath.AssemblySigning;

namespace UiPath.Studio.ProjectPackager.Standalone;

/// <summary>
/// The standalone packager's assembly signing configuration: the folder of the signing tool comes
/// from the UIPATH_SIGNING_TOOLS_PATH environment variable.
/// </summary>
public sealed class EnvironmentVariableAssemblySigningConfiguration : IAssemblySigningConfiguration
{
    public const string ToolsPathVariable = "UIPATH_SIGNING_TOOLS_PATH";

    public string ToolsPath => Environment.GetEnvironmentVariable(ToolsPathVariable);
}
