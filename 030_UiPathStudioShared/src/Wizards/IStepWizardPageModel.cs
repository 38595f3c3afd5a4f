using System;
using System.Threading.Tasks;

namespace UiPath.Studio.Shared.Wizards
{
    /// <summary>
    /// Extends a wizard page with step state, enablement, next-button text and line visibility. A
    /// Next link chains pages into a sequence, and an async guard lets a page refuse to be left.
    /// CanBeCompletedChanged signals changes to the completion flag.
    /// </summary>
    public interface IStepWizardPageModel : IWizardPageModel, IDisposable
    {
        WizardPageState WizardPageState { get; set; }

        bool NextEnabled { get; }
        bool IsEnabled { get; set; }
        bool CanBeCompleted { get; set; }

        IStepWizardPageModel Next { get; set; }

        string NextText { get; set; }

        event EventHandler CanBeCompletedChanged;

        bool ShowLowerLine { get; set; }
        bool ShowUpperLine { get; set; }

        //Tells if he can be navigated away or not
        Task<bool> TryNavigateAwayAsync(bool isForwardProgress);
    }
}
