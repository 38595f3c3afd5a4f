/*
 * Remote control commands; Start is 1, so a default value of 0 names no member.
 */
namespace UiPath.Service.Api;

public enum RemoteControlCommand
{
    Start = 1
}
