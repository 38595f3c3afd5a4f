/*
 * Mutable settings objects for a job: a log level plus nested session and smart card options.
 */
namespace UiPath.Models;
    
public class JobSettings
{
    public LogLevel LogLevel { get; set; }
    /// <summary>
    /// Get-only and created along with the owner, so it is never null and can be changed but not
    /// replaced.
    /// </summary>
    public SessionSettings SessionSettings { get; } = new();
}

public sealed class SessionSettings
{
    /// <summary>
    /// Like SessionSettings above, this is created eagerly and can be changed but never swapped
    /// out.
    /// </summary>
    public SmartcardSettings SmartcardSettings { get; } = new();
    public bool UseCredentialProvider { get; set; }
    public bool LoginToConsole { get; set; }
    public bool RunElevated { get; set; }
    public bool FontSmoothing { get; set; }
    public int ResolutionWidth { get; set; }
    public int ResolutionHeight { get; set; }
    public int ResolutionDepth { get; set; }
}

public sealed class SmartcardSettings
{
    public string ReaderName { get; set; }
    public string CardName { get; set; }
    public string ContainerName { get; set; }
    public string CspName { get; set; }
}
