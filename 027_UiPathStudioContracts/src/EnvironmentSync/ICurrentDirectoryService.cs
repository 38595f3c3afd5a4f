/*
 * A current-directory handler that also accepts other handlers to register with it.
 */
namespace UiPath.Studio.Contracts.EnvironmentSync
{
    public interface ICurrentDirectoryService : ICurrentDirectoryHandler
    {
        void RegisterCurrentDirectoryHandler(ICurrentDirectoryHandler handler);
    }
}
