/*
 * Exposes the loaded assemblies of the current application domain through IAppDomain; the domain
 * is captured once, when the object is constructed.
 */
using System;
using System.Reflection;

namespace UiPath.Studio.Shared.Wrappers
{
    public class AppDomainWrapper : IAppDomain
    {
        private readonly AppDomain _appDomain;

        public AppDomainWrapper()
        {
            _appDomain = AppDomain.CurrentDomain;
        }

        public Assembly[] GetAssemblies()
        {
            return _appDomain.GetAssemblies();
        }
    }
}
