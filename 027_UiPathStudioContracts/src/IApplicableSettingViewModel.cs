/*
 * A setting view model whose pending changes are committed by calling ApplyChanges.
 */
namespace UiPath.Studio.Contracts
{
    public interface IApplicableSettingViewModel : ISettingViewModel
    {
        void ApplyChanges();
    }
}
