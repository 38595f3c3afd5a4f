using System.Net.Http;

namespace UiPath.Shared.RequestHandling
{
    /// <summary>The handler the robot's HTTP clients end in: requests are logged (LoggingHttpHandler) and sent by a plain HttpClientHandler.</summary>
    public sealed class RobotHttpHandler : LoggingHttpHandler
    {
        public RobotHttpHandler()
            : base(new HttpClientHandler())
        {
        }
    }
}
