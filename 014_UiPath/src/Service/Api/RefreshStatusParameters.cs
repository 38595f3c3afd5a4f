/*
 * Status refresh request; ForceProcessListUpdate stays false unless the caller sets it.
 */
namespace UiPath.Service.Api
{
    public sealed class RefreshStatusParameters : ClientProcessMessage
    {
        public bool ForceProcessListUpdate { get; set; }
    }
}
