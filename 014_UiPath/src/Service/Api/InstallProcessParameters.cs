/*
 * Install request for one process key, with its timeout taken from the shared
 * InstallPackageTimeout setting.
 */
using UiPath.Ipc;

namespace UiPath.Service.Api;

public sealed class InstallProcessParameters : ClientProcessMessage
{
    public string ProcessKey { get; }
    public InstallProcessParameters(string processKey)
    {
        ProcessKey = processKey;
        RequestTimeout = Api.Communication.Settings.InstallPackageTimeout;
    }
}
