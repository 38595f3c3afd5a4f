/*
 * Base view model for items in a browser list. It holds a display name and an icon, and it
 * resolves icon keys through an icon service passed in from outside.
 */
using System.Windows.Media;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.BaseClasses;
using UiPath.Studio.Shared.Browser.Interfaces;

namespace UiPath.Studio.Shared.Browser.ViewModels
{
    public class BaseBrowserItemViewModel : NotifyPropertyChangedImpl, IBrowserItemViewModel
    {
        protected readonly IResourceIconsService _resourceIconsService;

        public BaseBrowserItemViewModel(IResourceIconsService resourceIconsService)
        {
            _resourceIconsService = resourceIconsService;
        }

        public string DisplayName { get; set; }

        public DrawingImage Icon { get; set; }

        protected DrawingImage GetIcon(string iconKey)
        {
            // A null or empty key gives no icon and the service is not called. Any other key goes
            // to the service for lookup.
            return string.IsNullOrEmpty(iconKey) ? null : _resourceIconsService.GetDrawingImageFromKey(iconKey);
        }
    }
}
