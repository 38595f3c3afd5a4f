/*
 * Minimal wizard page model that holds the page and sidebar texts and an icon, with
 * change-notifying CanBeCompleted support. Disposal does nothing unless a subclass overrides it.
 */
using System.ComponentModel;
using UiPath.Studio.Shared.Validation;

namespace UiPath.Studio.Shared.Wizards
{
    public class BaseWizardPageModel : NotifyDataErrorInfoImpl, IWizardPageModel
    {
        private bool _canBeCompleted;

        public string Description { get; set; }

        public virtual string IconUri { get; set; }

        public string SideBarDescription { get; set; }

        public string SideBarTitle { get; set; }

        public string Title { get; set; }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Virtual so that step pages can keep their own completion state.
        /// </summary>
        public virtual bool CanBeCompleted
        {
            get => _canBeCompleted;
            set => SetIfChanged(value, ref _canBeCompleted);
        }

        /// <summary>
        /// Default to false here, unlike the step page's properties with the same names.
        /// </summary>
        public bool ShowLowerLine { get; set; }
        public bool ShowUpperLine { get; set; }
    }
}
