namespace UiPath.Proxy;

/// <summary>The user's basic-authentication details for the web proxy, as the robot keeps them.</summary>
public sealed class UserProxySettings
{
}
