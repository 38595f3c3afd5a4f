/*
 * Exposes the current application domain through an interface, forwarding its base directory, its
 * loaded assemblies and three of its events.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using UiPath.Studio.Contracts.Wrappers;
using static UiPath.Shared.ExceptionMethods;

namespace UiPath.Studio.App.Wrappers
{
    public sealed class AppDomainWrapper : IAppDomain
    {
        private readonly AppDomain _appDomain;

        public AppDomainWrapper()
        {
            // The domain is captured once, at construction.
            _appDomain = AppDomain.CurrentDomain;
        }

        public string BaseDirectory => _appDomain.BaseDirectory;

        /// <summary>
        /// Handlers are attached to the real domain's event, so removing the same delegate through
        /// the wrapper also detaches it there.
        /// </summary>
        public event ResolveEventHandler AssemblyResolve
        {
            add { _appDomain.AssemblyResolve += value; }
            remove { _appDomain.AssemblyResolve -= value; }
        }

        public event AssemblyLoadEventHandler AssemblyLoad
        {
            add { _appDomain.AssemblyLoad += value; }
            remove { _appDomain.AssemblyLoad -= value; }
        }

        public event UnhandledExceptionEventHandler UnhandledException
        {
            add { _appDomain.UnhandledException += value; }
            remove { _appDomain.UnhandledException -= value; }
        }

        public Assembly[] GetAssemblies()
        {
            return _appDomain.GetAssemblies();
        }
    }
}
