/*
 * Chooses the window to treat as active, in order: the first window that is active and has a
 * positive width and height; otherwise the only window, if it is topmost; otherwise the last
 * window with a positive size. The result is null for a null application, an application with no
 * windows, or when no window qualifies.
 */
using System.Linq;
using System.Windows;

namespace UiPath.Studio.Shared.MVVM
{
    public static class ApplicationExtensions
    {
        public static Window GetActiveWindow(this Application application)
        {
            Window activeWindow = null;
            var isValidHeightAndWidth = new System.Func<Window, bool>(x => x.ActualWidth > 0 && x.ActualHeight > 0);
            if (application != null && application.Windows.Count > 0)
            {
                var windows = new System.Collections.Generic.List<Window>(application.Windows.Cast<Window>());
                activeWindow = windows.FirstOrDefault(x => x.IsActive && isValidHeightAndWidth(x));
                // The single-topmost case does not check the window's size, so a sole topmost
                // window is returned even when it has not been laid out.
                if (activeWindow == null && windows.Count == 1 && windows[0].Topmost)
                    activeWindow = windows[0];
                if (activeWindow == null)
                    activeWindow = windows.LastOrDefault(isValidHeightAndWidth);
            }

            return activeWindow;
        }
    }
}
