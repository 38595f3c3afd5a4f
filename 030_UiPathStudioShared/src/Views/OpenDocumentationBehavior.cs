/*
 * On F1 in the attached window, opens documentation through the window's data context.
 */
using System.Windows;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.Views
{
    public class OpenDocumentationBehavior
    {
        Window _window;

        public virtual void Attach(Window window)
        {
            _window = window;
            _window.KeyDown += Window_KeyDown;
        }

        void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The key is marked handled even when the data context is not IDocumentable, so F1
            // goes no further either way.
            if (e.Key == System.Windows.Input.Key.F1)
            {
                (_window.DataContext as IDocumentable)?.OpenDocumentation();
                e.Handled = true;
            }
        }
    }
}
