/*
 * Exposes the WPF Application's dispatcher unhandled-exception event through IApplication.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Threading;

namespace UiPath.Studio.Shared.Wrappers
{
    [ExcludeFromCodeCoverage]
    public class ApplicationWrapper : IApplication
    {
        private readonly Application _application;

        public ApplicationWrapper(Application application)
        {
            _application = application;
        }

        /// <summary>
        /// Handlers are attached directly to the wrapped Application's event; the wrapper keeps no
        /// list of its own.
        /// </summary>
        public event DispatcherUnhandledExceptionEventHandler DispatcherUnhandledException
        {
            add => _application.DispatcherUnhandledException += value;
            remove => _application.DispatcherUnhandledException -= value;
        }
    }
}
