using System;

namespace UiPath.Studio.Shared.Wizards
{
    /// <summary>
    /// A wizard page's sidebar and header text, description and icon URI, plus a settable
    /// completion flag; disposable.
    /// </summary>
    public interface IWizardPageModel : IDisposable
    {
        string SideBarTitle { get; set; }

        string SideBarDescription { get; set; }

        string Title { get; set; }

        string Description { get; }

        string IconUri { get; }

        bool CanBeCompleted { get; set; }
    }
}
