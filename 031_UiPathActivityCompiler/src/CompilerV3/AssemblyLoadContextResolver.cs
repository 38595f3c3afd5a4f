/*
 * Hooks the default AssemblyLoadContext's Resolving event while the instance lives, so failed
 * loads fall back to AssemblyUtils.LatestOrDefault. Dispose unhooks it once, guarded by
 * _isDisposed.
 */
using System;
using System.Reflection;
using System.Runtime.Loader;
using UiPath.Shared;

namespace UiPath.ActivityCompiler.CompilerV3
{
    internal sealed class AssemblyLoadContextResolver : IDisposable
    {
        private bool _isDisposed;

        internal AssemblyLoadContextResolver()
        {
            AssemblyLoadContext.Default.Resolving += Default_Resolving;
        }

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            AssemblyLoadContext.Default.Resolving -= Default_Resolving;
            _isDisposed = true;
        }

        private Assembly Default_Resolving(AssemblyLoadContext arg1, AssemblyName arg2)
        {
            // Only the simple name reaches the lookup, so the requested version plays no part
            // here.
            return AssemblyUtils.LatestOrDefault(arg2.Name);
        }
    }
}
