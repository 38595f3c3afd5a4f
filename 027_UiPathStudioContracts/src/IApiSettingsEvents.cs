/*
 * Async event raised with UpdateSettingsArgs when settings are updated.
 */
using UiPath.Shared;

namespace UiPath.Studio.Contracts
{
    public interface IApiSettingsEvents
    {
        event AsyncEventHandler<UpdateSettingsArgs> SettingsUpdated;
    }
}
