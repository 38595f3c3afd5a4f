using System;
using System.Net;

namespace UiPath.Shared.WebProxy;

/// <summary>
/// A proxy picked per destination by the proxy auto-config script at <c>scriptAddress</c>;
/// no proxy named by the script means going direct.
/// </summary>
internal sealed class PacWebProxy : IWebProxy
{
    private readonly string _scriptAddress;
    private readonly IWinHttpHelper _winHttpHelper;

    public PacWebProxy(string scriptAddress, IWinHttpHelper winHttpHelper)
    {
        _scriptAddress = scriptAddress;
        _winHttpHelper = winHttpHelper;
    }

    public ICredentials Credentials { get; set; }

    public Uri GetProxy(Uri destination) => _winHttpHelper.GetProxyForUrl(_scriptAddress, destination) ?? destination;

    public bool IsBypassed(Uri host) => GetProxy(host) == host;
}
