/*
 * Session over a temporary rules file that it owns: disposing it runs OnDispose, which deletes the
 * file if it still exists.
 */
using System;
using UiPath.Shared;
using System.IO.Abstractions;

namespace UiPath.Workflow.StandaloneAnalyzer;

internal sealed class TemporaryRulesConfigSession : RulesConfigSession
{
    private readonly IFileSystem _fileSystem;

    public TemporaryRulesConfigSession(string rulesConfigFilePath, IFileSystem fileSystem)
        : base(rulesConfigFilePath)
    {
        _fileSystem = fileSystem;
    }

    protected override void OnDispose()
    {
        base.OnDispose();

        TryDeleteConfigPath();
    }

    private void TryDeleteConfigPath()
    {
        // Failures such as a locked file are traced rather than thrown, so cleanup never makes
        // Dispose fail.
        try
        {
            if (_fileSystem.File.Exists(RulesConfigFilePath))
            {
                _fileSystem.File.Delete(RulesConfigFilePath);
            }
        }
        catch (Exception exception)
        {
            exception.Trace(nameof(TryDeleteConfigPath));
        }
    }
}
