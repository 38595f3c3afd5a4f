using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.State
{
    /// <summary>
    /// An object that exposes capabilities to refresh its state.
    /// </summary>
    public interface IRefreshable
    {
        void Refresh();
        Task RefreshAsync();
    }
}
