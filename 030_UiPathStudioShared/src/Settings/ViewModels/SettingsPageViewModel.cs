/*
 * Base for settings pages: holds display text, an enabled flag and a lazily resolved icon brush,
 * and leaves saving to each derived page through Apply.
 */
using System;
using System.Windows.Media;
using UiPath.Studio.Contracts;
using UiPath.Studio.Shared.Settings.Interfaces;
using UiPath.Studio.Shared.Validation;

namespace UiPath.Studio.Shared.Settings.ViewModels
{
    public abstract class SettingsPageViewModel : NotifyDataErrorInfoImpl, ISettingsPageViewModel
    {
        /// <summary>
        /// Resolved once, on first read of IconBrush, from whatever IconBrushKey holds at that
        /// moment.
        /// </summary>
        private readonly Lazy<DrawingBrush> _iconBrush;

        public bool IsEnabled { get; set; } = true;

        protected SettingsPageViewModel(IResourceIconsService resourceIconsService)
        {
            // The key is read when the brush is first needed, not here, so derived constructors
            // can set IconBrushKey after this base constructor runs.
            _iconBrush = new Lazy<DrawingBrush>(() => resourceIconsService.GetBrushFromKey(IconBrushKey));
        }

        public string Description { get; set; }
        public string Title { get; set; }
        public string Category { get; set; }
        public string WarningMessage { get; set; }
        protected string IconBrushKey { get; set; }
        public DrawingBrush IconBrush => _iconBrush.Value;

        /// <summary>
        /// Pages return false unless they override this.
        /// </summary>
        public virtual bool ShowValidationErrors() => false;

        public abstract System.Threading.Tasks.Task Apply();
    }
}
