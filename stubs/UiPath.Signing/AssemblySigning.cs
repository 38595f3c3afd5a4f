// Stands in for the signing library's assembly signing (UiPath.AssemblySigning): a signing tool
// (signtool on Windows, osslsigncode elsewhere) found where the configuration points, run on each
// assembly. Where no tool is configured, signing is not available.
using System.Diagnostics;
using UiPath.Signing.Contracts;

namespace UiPath.AssemblySigning;

public interface IAssemblySigningConfiguration
{
    /// <summary>The folder that holds the signing tool, or null.</summary>
    string ToolsPath { get; }
}

public interface IAssemblySigningProvider
{
    bool IsAvailable { get; }

    Task SignAsync(IReadOnlyList<string> assemblies, CertificateInfo certificateInfo, CancellationToken cancellationToken);
}

public abstract class SigningToolProvider
{
    private readonly IAssemblySigningConfiguration _configuration;

    protected SigningToolProvider(IAssemblySigningConfiguration configuration) => _configuration = configuration;

    protected abstract string ToolName { get; }

    public string ToolPath => string.IsNullOrEmpty(_configuration.ToolsPath) ? null : Path.Combine(_configuration.ToolsPath, ToolName);

    public bool IsAvailable => ToolPath != null && File.Exists(ToolPath);

    public abstract IEnumerable<string> Arguments(string assembly, CertificateInfo certificateInfo);
}

public sealed class SignToolProvider : SigningToolProvider
{
    public SignToolProvider(IAssemblySigningConfiguration configuration) : base(configuration)
    {
    }

    protected override string ToolName => "signtool.exe";

    public override IEnumerable<string> Arguments(string assembly, CertificateInfo certificateInfo)
    {
        yield return "sign";
        yield return "/f";
        yield return certificateInfo.CertificatePath;
        if (!string.IsNullOrEmpty(certificateInfo.Timestamper))
        {
            yield return "/tr";
            yield return certificateInfo.Timestamper;
        }
        yield return assembly;
    }
}

public sealed class OsslsigncodeProvider : SigningToolProvider
{
    public OsslsigncodeProvider(IAssemblySigningConfiguration configuration) : base(configuration)
    {
    }

    protected override string ToolName => "osslsigncode";

    public override IEnumerable<string> Arguments(string assembly, CertificateInfo certificateInfo)
    {
        yield return "sign";
        yield return "-pkcs12";
        yield return certificateInfo.CertificatePath;
        if (!string.IsNullOrEmpty(certificateInfo.Timestamper))
        {
            yield return "-ts";
            yield return certificateInfo.Timestamper;
        }
        yield return "-in";
        yield return assembly;
        yield return "-out";
        yield return assembly + ".signed";
    }
}

public sealed class AssemblySigningService : IAssemblySigningProvider
{
    private readonly SigningToolProvider _tool;

    public AssemblySigningService(SignToolProvider signTool, OsslsigncodeProvider osslsigncode) =>
        _tool = OperatingSystem.IsWindows() ? signTool : osslsigncode;

    public bool IsAvailable => _tool.IsAvailable;

    public async Task SignAsync(IReadOnlyList<string> assemblies, CertificateInfo certificateInfo, CancellationToken cancellationToken)
    {
        foreach (var assembly in assemblies)
        {
            var start = new ProcessStartInfo(_tool.ToolPath) { RedirectStandardError = true };
            foreach (var argument in _tool.Arguments(assembly, certificateInfo))
            {
                start.ArgumentList.Add(argument);
            }

            using var process = Process.Start(start);
            var error = await process.StandardError.ReadToEndAsync(cancellationToken);
            await process.WaitForExitAsync(cancellationToken);
            if (process.ExitCode != 0)
            {
                throw new InvalidOperationException($"Signing {assembly} failed: {error}");
            }
            if (File.Exists(assembly + ".signed"))
            {
                File.Move(assembly + ".signed", assembly, overwrite: true);
            }
        }
    }
}
