/*
 * Loads and saves layout settings for each profile.
 */
using UiPath.Studio.Contracts.Profile;

namespace UiPath.Studio.Contracts
{
    public interface ILayoutRepository
    {
        LayoutSettings Load(IProfile profile);

        void Save(IProfile profile, LayoutSettings layout);
    }
}
