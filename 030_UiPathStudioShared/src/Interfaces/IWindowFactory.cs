/*
 * Creates windows of a given Window type bound to a view model, either returning the window or
 * showing it as a dialog at once.
 */
using System.Windows;

namespace UiPath.Studio.Shared.Interfaces
{
    /// <summary>
    /// The view class is a type argument, so it is fixed at compile time, while the view model is
    /// passed at run time.
    /// </summary>
    public interface IWindowFactory
    {
        /// <summary>
        /// Creates a window and sets its DataContext to the view model passed
        /// </summary>
        /// <typeparam name="ViewType">View type</typeparam>
        /// <param name="vm">View model</param>
        /// <returns>The created window</returns>
        IWindow CreateWindow<ViewType>(object vm) where ViewType : Window;

        /// <summary>
        /// Shows the window
        /// </summary>
        /// <typeparam name="ViewType">View type</typeparam>
        /// <param name="vm">View model</param>
        /// <returns>True if OK was pressed, false otherwise</returns>
        bool? ShowDialog<ViewType>(object vm) where ViewType : Window;
    }
}
