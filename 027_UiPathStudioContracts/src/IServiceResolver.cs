/*
 * Resolves services by generic or runtime Type, optionally passing constructor parameters, or by a
 * registered name.
 */
using System;

namespace UiPath.Studio.Contracts
{
    public interface IServiceResolver
    {

        TService ResolveType<TService>() where TService : class;

        object ResolveType(Type type);

        object ResolveType(Type type, params object[] ctorParameters);

        T ResolveType<T>(params object[] ctorParameters) where T : class;

        /// <summary>
        /// The only generic overload here without a class constraint.
        /// </summary>
        TService ResolveNamed<TService>(string serviceName);

        TService TryResolveType<TService>() where TService : class;
    }
}
