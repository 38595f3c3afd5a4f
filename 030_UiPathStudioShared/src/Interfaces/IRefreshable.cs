/*
 * Anything whose contents can be refreshed on request.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface IRefreshable
    {
        void Refresh();
    }
}
