/*
 * Holds proxy settings loaded once, on first use, from the "webProxySettings" configuration
 * section.
 */
using UiPath.Shared.Configuration;

namespace UiPath.Shared.WebProxy;

internal sealed class WebProxySettings
{
    public static WebProxySettings Settings { get; } = SharedAppConfiguration.GetSettings<WebProxySettings>("webProxySettings");

    public string ScriptAddress { get; internal set; }
    public string ProxyAddress { get; internal set; }
    /// <summary>
    /// Semicolon-separated entries, split by WebProxyFactory.
    /// </summary>
    public string BypassList { get; internal set; }
    /// <summary>
    /// Used only with ProxyAddress, not with a script.
    /// </summary>
    public bool BypassLocalAddresses { get; internal set; }

    public string UserName { get; internal set; }
    public string Password { get; internal set; }
    public string Domain { get; internal set; }
}
