/*
 * Creates WPF windows for view models and wraps each one in an IWindow, so callers work through
 * the wrapper rather than the raw Window.
 */
using System;
using System.Windows;
using UiPath.Studio.Shared.Interfaces;
using UiPath.Studio.Shared.ViewModels;

namespace UiPath.Studio.Shared.Views
{
    public class WindowFactory : IWindowFactory
    {
        private readonly Func<Window, IWindow> _wrapperFactory;

        public WindowFactory(Func<Window, IWindow> wrapperFactory)
        {
            _wrapperFactory = wrapperFactory;
        }

        public IWindow CreateWindow<ViewType>(object vm)
            where ViewType : Window
        {
            var window = Create<ViewType>(vm);

            // The injected factory decides which wrapper type is returned, such as one with its
            // own ShowDialog.
            return _wrapperFactory.Invoke(window);
        }

        public bool? ShowDialog<ViewType>(object vm)
            where ViewType : Window
        {
            // Goes through the wrapper so the wrapper's ShowDialog behavior applies.
            var window = CreateWindow<ViewType>(vm);
            return window.ShowDialog();
        }

        protected virtual ViewType Create<ViewType>(object vm)
            where ViewType : Window
        {
            (vm as IResettable)?.Reset();

            // Requires a public parameterless constructor on the view type.
            var window = Activator.CreateInstance<ViewType>();
            window.DataContext = vm;

            // An owner already set, such as by the view's own constructor, is kept.
            if (window.Owner == null)
            {
                var mainWindow = Application.Current?.MainWindow;
                // A window cannot own itself; if there is no application, the owner stays null.
                if (mainWindow != window)
                    window.Owner = mainWindow;
            }
            return window;
        }

    }
}
