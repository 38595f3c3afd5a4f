/*
 * Adds IServiceLocator overloads for registering one implementation under two or three service
 * types, and for optional registrations. The multi-service overloads forward to RegisterType or
 * RegisterInstance with the extra types listed explicitly. RegisterOptionalType either registers
 * the implementation normally or registers a Func per service type that returns the type's default
 * value. In the second case, consumers that take a Func factory still resolve and get null, for
 * reference types, from it.
 */
using System;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Services
{
    public static class ServiceLocatorExtensions
    {
        public static void RegisterType<TService1, TService2, TServiceImplementation>(this IServiceLocator serviceLocator, RegistrationType registrationType = RegistrationType.SingleInstance)
            where TServiceImplementation : TService1, TService2
        {
            // The implementation is registered as itself plus both services, so it resolves under
            // all three types.
            serviceLocator.RegisterType<TServiceImplementation>(registrationType, typeof(TService1), typeof(TService2));
        }

        public static void RegisterType<TService1, TService2, TService3, TServiceImplementation>(this IServiceLocator serviceLocator, RegistrationType registrationType = RegistrationType.SingleInstance)
            where TServiceImplementation : TService1, TService2, TService3
        {
            serviceLocator.RegisterType<TServiceImplementation>(registrationType, typeof(TService1), typeof(TService2), typeof(TService3));
        }

        public static void RegisterType<TService1, TService2>(this IServiceLocator serviceLocator, Type type, RegistrationType registrationType = RegistrationType.SingleInstance)
        {
            serviceLocator.RegisterType(type, registrationType, typeof(TService1), typeof(TService2));
        }

        public static void RegisterInstance<TService1, TService2, TServiceImplementation>(this IServiceLocator serviceLocator, TServiceImplementation instance) where TServiceImplementation : class
        {
            // The instance is registered under TServiceImplementation as well as the two listed
            // services.
            serviceLocator.RegisterInstance(instance, typeof(TService1), typeof(TService2));
        }


        public static void RegisterOptionalType<TService, TServiceImplementation>(this IServiceLocator serviceLocator, bool shouldRegister, RegistrationType registrationType = RegistrationType.SingleInstance)
            where TServiceImplementation : TService
        {
            if (shouldRegister)
            {
                serviceLocator.RegisterType<TService, TServiceImplementation>(registrationType);
            }
            else
            {
                // Only Func<TService> is registered here, so a direct request for TService finds
                // no registration. In the other branch, Autofac's built-in Func support lets the
                // same Func<TService> dependency resolve to a real factory.
                serviceLocator.RegisterInstance<Func<TService>>(() => default(TService));
            }
        }

        public static void RegisterOptionalType<TService1, TService2, TServiceImplementation>(this IServiceLocator serviceLocator, bool shouldRegister, RegistrationType registrationType = RegistrationType.SingleInstance)
            where TServiceImplementation : TService1, TService2
        {
            if (shouldRegister)
            {
                serviceLocator.RegisterType<TService1, TService2, TServiceImplementation>(registrationType);
            }
            else
            {
                // One Func is registered per service type, matching the two services the
                // registered branch would expose.
                serviceLocator.RegisterInstance<Func<TService1>>(() => default(TService1));
                serviceLocator.RegisterInstance<Func<TService2>>(() => default(TService2));
            }
        }

        public static void RegisterOptionalType<TServiceImplementation>(this IServiceLocator serviceLocator, bool shouldRegister, RegistrationType registrationType = RegistrationType.SingleInstance)
            where TServiceImplementation : class
        {
            if (shouldRegister)
            {
                serviceLocator.RegisterType<TServiceImplementation>(registrationType);
            }
            else
            {
                // Here the Func is keyed on the implementation type itself, since the registered
                // branch exposes the implementation only as itself.
                serviceLocator.RegisterInstance<Func<TServiceImplementation>>(() => default(TServiceImplementation));
            }
        }
    }
}
