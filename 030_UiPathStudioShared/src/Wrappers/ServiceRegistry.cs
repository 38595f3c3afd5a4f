/*
 * Registers the platform wrapper types with a service locator, so code can ask for interfaces
 * instead of WPF, timer, scheduler or application-domain objects.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using UiPath.Studio.Contracts;
using UiPath.Studio.Shared.MVVM.Commands;
using UiPath.Studio.Shared.MVVM.Commands.Interfaces;
using UiPath.Studio.Shared.Wrappers.Controls;

namespace UiPath.Studio.Shared.Wrappers
{
    public static class ServiceRegistry
    {
        public static void Register(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<IApplication, ApplicationWrapper>();
            // A registered factory delegate rather than a type, so each call builds a new wrapper
            // around a new DispatcherTimer.
            serviceLocator.RegisterInstance<Func<IDispatcherTimer>>(() => new DispatcherTimerWrapper(new DispatcherTimer()));
            serviceLocator.RegisterType<ITaskScheduler, TaskSchedulerWrapper>();
            serviceLocator.RegisterType<IAppDomain, AppDomainWrapper>();
            serviceLocator.RegisterType<ICommandFactory, CommandFactory>();

            RegisterControlWrappers(serviceLocator);
        }

        private static void RegisterControlWrappers(IServiceLocator serviceLocator)
        {
            // Registered as transient, which differs from the registrations above, which use the
            // default registration type.
            serviceLocator.RegisterType<IUIElementWrapper, UIElementWrapper>(RegistrationType.Transient);
        }
    }
}
