namespace UiPath.Shared.RequestHandling
{
    /// <summary>The User-Agent the robot's requests carry; none is sent while it is not set.</summary>
    public static class UserAgentHandler
    {
        public static string UserAgent { get; set; }
    }
}
