/*
 * Base IPC messages whose ClientPid defaults to the current process id, so each derived request
 * names its sender unless overwritten.
 */
using UiPath.Ipc;
using UiPath.Robot.Api.Shared;

namespace UiPath.Service.Api
{
    public class ClientProcessMessage : Message
    {
        public int ClientPid { get; set; } = EnvironmentUtils.CurrentProcessId;
    }

    public class ClientProcessMessageLegacy : Message
    {
        public int ClientPid { get; set; } = EnvironmentUtils.CurrentProcessId;
    }
}
