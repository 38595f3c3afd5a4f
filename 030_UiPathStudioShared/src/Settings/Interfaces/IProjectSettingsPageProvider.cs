/*
 * Supplies the project settings pages as a read-only collection of page view models.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Shared.Settings.Interfaces
{
    public interface IProjectSettingsPageProvider
    {
        IReadOnlyCollection<ISettingsPageViewModel> GetPages();
    }
}
