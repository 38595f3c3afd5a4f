/*
 * Adds IServiceLocator overloads that register one implementation under several service types,
 * register optional services, and forward a service from another resolver. Each passes extra
 * service types as a trailing array to the interface's RegisterType or RegisterInstance. Lifetimes
 * therefore follow whatever the locator maps the RegistrationType to.
 */
using System;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.ServiceLocator
{
    public static class ServiceLocatorExtensions
    {
        /// <summary>
        /// Passes both interface types as extra service types; with ServiceLocatorAutofac, the
        /// implementation is also registered as itself.
        /// </summary>
        public static void RegisterType<TService1, TService2, TServiceImplementation>(this IServiceLocator serviceLocator, RegistrationType registrationType = RegistrationType.Singleton)
            where TServiceImplementation : class, TService1, TService2
        {
            serviceLocator.RegisterType<TServiceImplementation>(registrationType, typeof(TService1), typeof(TService2));
        }

        public static void RegisterType<TService1, TService2, TService3, TServiceImplementation>(this IServiceLocator serviceLocator, RegistrationType registrationType = RegistrationType.Singleton)
            where TServiceImplementation : class, TService1, TService2, TService3
        {
            serviceLocator.RegisterType<TServiceImplementation>(registrationType, typeof(TService1), typeof(TService2), typeof(TService3));
        }

        public static void RegisterType<TService1, TService2, TService3, TService4, TServiceImplementation>(this IServiceLocator serviceLocator, RegistrationType registrationType = RegistrationType.Singleton)
            where TServiceImplementation : class, TService1, TService2, TService3, TService4
        {
            serviceLocator.RegisterType<TServiceImplementation>(registrationType, typeof(TService1), typeof(TService2), typeof(TService3), typeof(TService4));
        }

        public static void RegisterType<TService1, TService2>(this IServiceLocator serviceLocator, Type type, RegistrationType registrationType = RegistrationType.Singleton)
        {
            serviceLocator.RegisterType(type, registrationType, typeof(TService1), typeof(TService2));
        }

        /// <summary>
        /// With ServiceLocatorAutofac, the instance is registered under TServiceImplementation and
        /// both service types, all resolving to the same object.
        /// </summary>
        public static void RegisterInstance<TService1, TService2, TServiceImplementation>(this IServiceLocator serviceLocator, TServiceImplementation instance)
            where TServiceImplementation : class
        {
            serviceLocator.RegisterInstance(instance, typeof(TService1), typeof(TService2));
        }

        /// <summary>
        /// When shouldRegister is false, TService itself stays unregistered. Instead, a
        /// Func&lt;TService&gt; instance is registered that returns default, which is null for
        /// reference types. The empty array adds no extra service types.
        /// </summary>
        public static void RegisterOptionalType<TService, TServiceImplementation>(this IServiceLocator serviceLocator, bool shouldRegister, RegistrationType registrationType = RegistrationType.Singleton)
            where TServiceImplementation : class, TService
        {
            if (shouldRegister)
            {
                serviceLocator.RegisterType<TService, TServiceImplementation>(registrationType);
            } 
            else
            {
                serviceLocator.RegisterInstance<Func<TService>>(() => default, new Type[0]);
            }
        }

        /// <summary>
        /// Same as above, but it registers one default-returning factory per service type.
        /// </summary>
        public static void RegisterOptionalType<TService1, TService2, TServiceImplementation>(this IServiceLocator serviceLocator, bool shouldRegister, RegistrationType registrationType = RegistrationType.Singleton)
            where TServiceImplementation : class, TService1, TService2
        {
            if (shouldRegister)
            {
                serviceLocator.RegisterType<TService1, TService2, TServiceImplementation>(registrationType);
            }
            else
            {
                serviceLocator.RegisterInstance<Func<TService1>>(() => default, new Type[0]);
                serviceLocator.RegisterInstance<Func<TService2>>(() => default, new Type[0]);
            }
        }

        public static void RegisterOptionalType<TServiceImplementation>(this IServiceLocator serviceLocator, bool shouldRegister, RegistrationType registrationType = RegistrationType.Singleton)
            where TServiceImplementation : class
        {
            if (shouldRegister)
            {
                serviceLocator.RegisterType<TServiceImplementation>(registrationType);
            }
            else
            {
                serviceLocator.RegisterInstance<Func<TServiceImplementation>>(() => default, new Type[0]);
            }
        }

        /// <summary>
        /// Registered as transient, so every resolve calls getSourceServiceResolver afresh and
        /// resolves T there. With ServiceLocatorAutofac, transient maps to externally owned, so
        /// this locator does not dispose the forwarded object.
        /// </summary>
        public static void Forward<T>(this IServiceLocator serviceLocator, Func<IServiceResolver> getSourceServiceResolver)
            where T : class
        {
            serviceLocator.RegisterType<T>(r => getSourceServiceResolver().ResolveType<T>(), RegistrationType.Transient);
        }
    }
}
