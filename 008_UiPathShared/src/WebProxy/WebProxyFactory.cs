/*
 * Builds the proxy for outgoing web requests from a settings object, preferring a proxy script
 * over a fixed proxy address and returning null when neither is set. Credentials are attached only
 * when a user name is given.
 */
using System.Diagnostics;
using System.Net;

namespace UiPath.Shared.WebProxy;

internal static class WebProxyFactory
{
    public static IWebProxy CreateWebProxy(WebProxySettings settings, IWinHttpHelper winHttpHelper)
    {
        IWebProxy webProxy = null;

        if (!string.IsNullOrEmpty(settings.ScriptAddress))
        {
            webProxy = new PacWebProxy(settings.ScriptAddress, winHttpHelper);
            Trace.TraceInformation($"Using Proxy setup script {settings.ScriptAddress}.");
        }
        else if (!string.IsNullOrEmpty(settings.ProxyAddress))
        {
            // Entries are split on semicolons, so "a;b" gives two bypass entries; an empty or null
            // list passes null instead.
            var bypassList = string.IsNullOrEmpty(settings.BypassList) ? null : settings.BypassList.Split(';');
            webProxy = new System.Net.WebProxy(settings.ProxyAddress, settings.BypassLocalAddresses, bypassList);
            Trace.TraceInformation($"Using Proxy address {settings.ProxyAddress}.");
        }

        if (webProxy != null)
        {
            // Only the user name decides this; password and domain go in as they are, even if
            // empty.
            if (!string.IsNullOrEmpty(settings.UserName))
            {
                var networkCredential = new NetworkCredential(settings.UserName, settings.Password, settings.Domain);
                webProxy.Credentials = networkCredential;
                Trace.TraceInformation("Proxy Credentials set.");
            }
        }
        else
        {
            Trace.TraceInformation("Using no Proxy.");
        }

        return webProxy;
    }
}
