using System.Windows.Controls;

namespace UiPath.Studio.Shared.Controls
{
    /// <summary>
    /// The busy indicator's progress visual: a progress bar that runs without end.
    /// </summary>
    public class FluidProgressBar : ProgressBar
    {
        public FluidProgressBar()
        {
            IsIndeterminate = true;
        }
    }
}
