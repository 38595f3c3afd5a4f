/*
 * Supplies a white FluidProgressBar as the visual that the VisualSeparateThreadContainer base
 * builds by calling VisualCreatorFunc.
 */
using System;
using System.Windows;
using System.Windows.Media;
using UiPath.Studio.Shared.Controls.Threading;

namespace UiPath.Studio.Shared.Controls
{
    public class BusyIndicator : VisualSeparateThreadContainer
    {
        protected override Func<Visual> VisualCreatorFunc => () => new FluidProgressBar
        {
            Foreground = Brushes.White
        };
    }
}
