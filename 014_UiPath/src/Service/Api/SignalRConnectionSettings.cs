/*
 * Mutable record holding a SignalR transports value and a skip-negotiation flag.
 */
namespace UiPath.Service.Api
{
    public record SignalRConnectionSettings
    {
        public int Transports { get; set; }
        public bool SkipNegotiation { get; set; }
    }
}
