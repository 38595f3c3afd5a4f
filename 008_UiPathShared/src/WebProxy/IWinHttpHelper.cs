using System;

namespace UiPath.Shared.WebProxy;

internal interface IWinHttpHelper
{
    /// <summary>
    /// The proxy that the script at <paramref name="scriptAddress"/> names for <paramref name="destination"/>, or null to go direct.
    /// </summary>
    Uri GetProxyForUrl(string scriptAddress, Uri destination);
}
