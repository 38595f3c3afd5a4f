/*
 * Gets or sets usage history, updates the profile by name, and saves the history.
 */
namespace UiPath.Studio.Contracts
{
    public interface IUsageHistoryService
    {
        UsageHistory UsageHistory { get; set; }
        void UpdateProfile(string profile);
        void SaveUsageHistory();
    }
}
