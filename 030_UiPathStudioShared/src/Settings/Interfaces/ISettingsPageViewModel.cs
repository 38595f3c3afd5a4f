/*
 * Contract for one page of a settings dialog, shown by title, category and icon. Besides per-field
 * errors it exposes IsEnabled and IsValid and a warning text. Apply writes changes asynchronously,
 * and ShowValidationErrors reveals every field error and returns whether the page passed.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Media;

namespace UiPath.Studio.Shared.Settings.Interfaces
{
    /// <summary>
    /// Inheriting INotifyDataErrorInfo means each page also exposes HasErrors, GetErrors and
    /// ErrorsChanged, which WPF bindings read to show per-field errors.
    /// </summary>
    public interface ISettingsPageViewModel : INotifyDataErrorInfo
    {
        /// <summary>
        /// Is the view model (plugin) enabled.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Is the view model (plugin) valid.
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// The title of the (sub)page.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// The category to which the page belongs to. These correspond to the names groups in the settings list view.
        /// <see cref="PageIds"/>
        /// </summary>
        string Category { get; }

        /// <summary>
        /// The icon of the (sub)page.
        /// </summary>
        DrawingBrush IconBrush { get; }

        /// <summary>
        /// A warning message to be displayed before the textboxes of the plugin.
        /// </summary>
        string WarningMessage { get; }

        /// <summary>
        /// Asynchronously applies the changes to the underlying settings represented by this view model.
        /// </summary>
        /// <returns>A task representing the asynchronous operation.</returns>
        Task Apply();

        /// <summary>
        /// Triggers validation, showing each error on every field.
        /// </summary>
        /// <returns>Success.</returns>
        bool ShowValidationErrors();
    }
}
