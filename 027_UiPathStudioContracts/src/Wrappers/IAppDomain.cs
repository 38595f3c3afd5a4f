/*
 * Wraps app-domain members: assembly resolve, load and unhandled-exception events, the base
 * directory and the loaded assemblies.
 */
using System;
using System.Reflection;

namespace UiPath.Studio.Contracts.Wrappers
{
    public interface IAppDomain
    {
        event ResolveEventHandler AssemblyResolve;
        event AssemblyLoadEventHandler AssemblyLoad;
        event UnhandledExceptionEventHandler UnhandledException;

        string BaseDirectory { get; }

        Assembly[] GetAssemblies();
    }
}
