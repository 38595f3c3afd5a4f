/*
 * Defines one diff run: RunDiff, a WPF view, the files being compared, a Close event carrying a
 * bool, and a ContextChanged event.
 */
using System;
using System.Windows;

namespace UiPath.Studio.Contracts
{
    public interface IDiffContext
    {
        event EventHandler<bool> Close;
        event EventHandler ContextChanged;

        UIElement DiffView { get; }

        DiffFileInfo[] Files { get; }

        void RunDiff();
    }
}
