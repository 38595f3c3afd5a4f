/*
 * Wizard step page that links to the next step and turns it on or off from its own state. The next
 * page is enabled only while this page is both enabled and completable. A change is passed down
 * the chain through each page's IsEnabled setter. The page state also picks the icon shown for the
 * step.
 */
using System;
using System.Threading.Tasks;
using UiPath.Studio.Shared.LocalizationResources;

namespace UiPath.Studio.Shared.Wizards
{
    public abstract class BaseStepWizardPageModel : BaseWizardPageModel, IStepWizardPageModel
    {
        private WizardPageState _wizardPageState;
        private bool _isEnabled;
        private bool _isCompleted;

        protected bool _canSkipStep;

        private string _nextText = strings.Next_Text;

        /// <summary>
        /// A new page shows the Unmodified icon until WizardPageState changes.
        /// </summary>
        public override string IconUri { get; set; } = WizardPageStateIcons.ToIconUri(WizardPageState.Unmodified);
        public bool ShowLowerLine { get; set; } = true;
        /// <summary>
        /// These properties, with a default of true, hide the base class's properties of the same
        /// name; code reading through the base type gets those instead.
        /// </summary>
        public bool ShowUpperLine { get; set; } = true;

        public string NextText
        {
            get => _nextText;
            set => SetIfChanged(value, ref _nextText);
        }

        public event EventHandler CanBeCompletedChanged;
        public IStepWizardPageModel Next { get; set; }

        /// <summary>
        /// Always equal to CanBeCompleted. It is announced separately when that value changes.
        /// </summary>
        public bool NextEnabled => CanBeCompleted;

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                // Setting Next.IsEnabled runs the next page's own setter, so disabling cascades.
                // For pages A→B→C, disabling A makes B disabled, and then C too.
                if (SetIfChanged(value, ref _isEnabled) && Next != null)
                {
                    Next.IsEnabled = CanBeCompleted && IsEnabled;
                }
            }
        }

        /// <summary>
        /// Stored in this class's own field rather than the base field, and a change also notifies
        /// NextEnabled and enables or disables the next page.
        /// </summary>
        public override bool CanBeCompleted
        {
            get => _isCompleted;
            set
            {
                if (SetIfChanged(value, ref _isCompleted))
                {
                    OnPropertyChanged(nameof(NextEnabled));
                    // The event is raised with null arguments.
                    CanBeCompletedChanged?.Invoke(this, null);
                    if (Next != null)
                    {
                        Next.IsEnabled = CanBeCompleted && IsEnabled;
                    }
                }
            }
        }

        public bool CanSkipStep
        {
            get => _canSkipStep;
            set => SetIfChanged(value, ref _canSkipStep);
        }

        public WizardPageState WizardPageState
        {
            get => _wizardPageState;
            set
            {
                if (SetIfChanged(value, ref _wizardPageState))
                {
                    // IconUri is a plain auto-property, so it raises no notification itself; the
                    // change is announced explicitly.
                    IconUri = WizardPageStateIcons.ToIconUri(_wizardPageState);
                    OnPropertyChanged(nameof(IconUri));
                }
            }
        }

        /// <summary>
        /// By default a page allows navigation away in both directions; subclasses override this to
        /// block it.
        /// </summary>
        public virtual async Task<bool> TryNavigateAwayAsync(bool isForwardProgress)
        {
            return await Task.FromResult(true);
        }
    }
}
